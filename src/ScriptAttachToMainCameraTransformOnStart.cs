/*
 * Reparents this object to the main camera at start with zero local offset, so it moves with the
 * camera from then on.
 */
using UnityEngine;

public class ScriptAttachToMainCameraTransformOnStart : MonoBehaviour 
{

	public ScriptAttachToMainCameraTransformOnStart () 
	{


	}


	void  Start () 
	{

		Transform mainCameraTrans = Camera.main.transform;
		this.transform.parent = mainCameraTrans;
		this.transform.localPosition = new Vector3();
	}
}
