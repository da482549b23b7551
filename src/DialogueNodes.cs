/*
 * One dialogue node, with its ID, node type, text, end-behaviour string and its list of answer
 * options.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogueNodes {
	public string UniqueID {
		get;
		set;
	}
	public DialogueNodeType type {
		get;
		set;
	}
	public string Text {
		get;
		set;
	}

	public string EndBehaviour {
		get;
		set;
	}
	public List<DialogueAnswer> listDialogueAnswers {
		get;
		set;
	}
}
