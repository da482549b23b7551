/*
 * Runs one named AI action step; actionState is passed by ref so it persists between calls.
 */
using UnityEngine;

public interface IAIHolder {
	void UpdateAction(string behaviour_name, string module_name, string action_name, 
	float param_1, float param_2, float param_3, out bool actionFinished, ref int actionState, out bool actionResult);
}
