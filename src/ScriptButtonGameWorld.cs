/*
 * Turns a click on a tagged world-map arrow into a one-tile move. The object's tag picks the
 * direction passed to SceneControlWorldMap._inst.SetMoveTarget: right is East, left is West, up is
 * North and down is South. Any other tag does nothing.
 */
using UnityEngine;

public class ScriptButtonGameWorld : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    // processes click
    void OnMouseDown()
    {
        
        // Unity calls OnMouseDown only for objects that have a collider.
        if (base.gameObject.CompareTag("GUI_WorldMap_MoveRight"))
        {
            SceneControlWorldMap._inst.SetMoveTarget(CardinalDirections.East);
        }
        else if (base.gameObject.CompareTag("GUI_WorldMap_MoveLeft"))
        {
            SceneControlWorldMap._inst.SetMoveTarget(CardinalDirections.West);
        }
        else if (base.gameObject.CompareTag("GUI_WorldMap_MoveUp"))
        {
            SceneControlWorldMap._inst.SetMoveTarget(CardinalDirections.North);
        }
        else if (base.gameObject.CompareTag("GUI_WorldMap_MoveDown"))
        {
            SceneControlWorldMap._inst.SetMoveTarget(CardinalDirections.South);
        }
        

    }

}
