/*
 * Reparents a GameObject under the main camera or under another object, places it at a local
 * offset and gives it identity local rotation, so it follows that parent.
 */
using UnityEngine;

public static class CameraHelper {

	public static void AttachGameOjectToMainCamera(GameObject go){
		AttachGameOjectToMainCamera(go, Vector3.zero);
	}

	public static void AttachGameOjectToGameObject(GameObject parent, GameObject go, Vector3 localOffset)
	{
		go.transform.parent = parent.transform;
		go.transform.localPosition = localOffset;
		go.transform.localRotation = Quaternion.identity;
	}

	public static void AttachGameOjectToMainCamera(GameObject go, Vector3 localOffset){
		go.transform.parent = Camera.main.transform;
		go.transform.localPosition = localOffset;
		go.transform.localRotation = Quaternion.identity;
	}

}
