using UnityEngine;

public class ScriptEsferaPrueba : MonoBehaviour 
{

	public ScriptTouchable touchable;
	
	// Use this for initialization
	void Start () 
	{
		// Subscribes in Start, so clicks before Start are not handled.
		touchable.OnClic += ClicSphere;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	private void ClicSphere()
	{
	}
}
