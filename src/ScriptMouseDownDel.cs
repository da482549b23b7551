using UnityEngine;

public class ScriptMouseDownDel : MonoBehaviour {
	
	public OnMouseDownDel onMouseDownCicDel;
	
	public delegate void OnMouseDownDel();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Throws if no callback has been assigned before the object is clicked.
	/// </summary>
	private void OnMouseDown() {
			onMouseDownCicDel.Invoke ();
	}
}
