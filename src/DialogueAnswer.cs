/*
 * One reply option, with its text, an end-behaviour string and a removed flag.
 */
using UnityEngine;

public class DialogueAnswer {
	public string Text {
		get;
		set;
	}
	public string EndBehaviour {
		get;
		set;
	}

	public bool IsRemoved;
}
