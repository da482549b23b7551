/*
 * Debugging aids: a cross drawn in the scene view, a single reused on-screen toast, a logger for
 * name and value pairs, and a reflection helper that returns a type's first property name.
 */
using UnityEngine;
using System.Reflection;

public class DebugHelper
{
	public static void DrawCross(float x, float y, float z, float scale, Color color)
	{
		// Draws four lines out from the centre, each 0.01 × scale long.
		Debug.DrawLine(new Vector3(x, y, z), new Vector3(x + 0.01f * scale, y, z), color);
		Debug.DrawLine(new Vector3(x, y, z), new Vector3(x - 0.01f * scale, y, z), color);
		Debug.DrawLine(new Vector3(x, y, z), new Vector3(x, y - 0.01f * scale, z), color);
		Debug.DrawLine(new Vector3(x, y, z), new Vector3(x, y + 0.01f * scale, z), color);
	}

	static GameObject goToast;
	public static void PrintToastScreen(string msg)
	{
		// A message equal to the text of a toast that is still visible is ignored; otherwise the
		// toast is spawned if it is absent or hidden, then set to msg.
		if (goToast != null && goToast.activeSelf)
		{
			if (goToast.GetComponent<ScriptGameToast>().txtToast.text == msg)
			{
				return;
			}
		}
		
		if (goToast == null || !goToast.activeSelf)
		{
			// Spawned with a localised text that the Init call below overwrites at once.
			goToast = GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.ThatIsImpossible), Color.yellow, true, 0f).gameObject;
		}

		goToast.GetComponent<ScriptGameToast>().Init(msg, Color.yellow, true, 0f);
	}

	/// <summary>
	/// Prints a formatted string of variables, pass them as pairs to find their names ("parameterName", parameter, ...)
	/// </summary>
	public static void PrintVars(bool newLineBetweenVars, params System.Object[] arrVars)
	{
		string result = string.Empty;
		// Arguments are read as name and value pairs; an odd count makes arrVars[i + 1] throw, and
		// a null argument throws on ToString. Example: (true, "x", 3) logs "x" : 3.
		for (int i = 0; i < arrVars.Length; i += 2)
		{
			string key = arrVars[i].ToString();
			string val = arrVars[i + 1].ToString();

			result += (newLineBetweenVars ? (result.Length > 0 ? System.Environment.NewLine : string.Empty) : string.Empty) +
					"\"" + key + "\" : " + val;
		}
		if (result.Length > 0)
		{
			Debug.Log(result);
		}
	}

	/// <summary>
	/// Gets the name of the first property of an object
	/// </summary>
	public static string GETNAME<T>(T myInput) where T : class
	{
		if (myInput == null)
			return string.Empty;
		// Uses the static type T rather than the runtime type, and throws if T has no public
		// properties.
		return typeof(T).GetProperties()[0].Name;
	}
}
