using UnityEngine;

/// <summary>
/// Test setup: draws the "Ganfaul" child mesh in the "3DChar" sorting layer at order 1000.
/// </summary>
public class TestMixamoSCript : MonoBehaviour 
{
	Animator animator;
	Renderer renderer;

	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
		renderer = new Renderer();

		// Throws if no child named "Ganfaul" exists.
		SkinnedMeshRenderer ganfaulRenderer = transform.Find("Ganfaul").GetComponent<SkinnedMeshRenderer>();

		ganfaulRenderer.sortingLayerName = "3DChar";
		ganfaulRenderer.sortingOrder = 1000;
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
