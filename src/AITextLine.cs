/*
 * Holds one script line: the behaviour and module it belongs to, and its node text.
 */
using UnityEngine;

public struct AITextLine
{
    public string behaviour_name { get; set; }
    public string module_name { get; set; }
    public string val { get; set; }
}
