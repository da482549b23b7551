/*
 * Holds a named dialogue as a map from string keys to nodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dialogue {
	public string Name {
		get;
		set;
	}
	public Dictionary<string, DialogueNodes> dicNodes {
		get;
		set;
	}
}
