using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// The world map's encounter transition: like ScriptSceneLoaderControl, with its own request and
/// isStarting flag, through the same SCENELOADER scene.
/// </summary>
public class ScriptSceneLoaderControl_ForEncounter : MonoBehaviour {

	public static bool isStarting = false;

	/// <summary>
	/// The requested scene until a loader takes it; null when nothing is waiting.
	/// </summary>
	private static string sceneToLoad = null;

	/// <summary>
	/// A request made while another one is running is ignored.
	/// </summary>
	public static void StartLoadScene_For3DWorldMap_Encounter(string sceneName) {
		if (isStarting) {
			return;
		}
		isStarting = true;
		sceneToLoad = sceneName;
		SceneManager.LoadScene("SCENELOADER", LoadSceneMode.Additive);
	}

	// Use this for initialization
	void Start () {
		// Nothing requested through this loader: the other one, or none, runs the load.
		if (sceneToLoad == null) {
			Destroy(gameObject);
			return;
		}
		// Taken here, so a second loader opened meanwhile finds nothing to do.
		string sceneName = sceneToLoad;
		sceneToLoad = null;
		// The loader must outlive the scene it replaces to see the load finish.
		DontDestroyOnLoad(gameObject);
		StartCoroutine(LoadAsyncScene(sceneName));
	}

	IEnumerator LoadAsyncScene(string sceneName) {
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);

		// A scene missing from the build gives no operation; the request then ends at once.
		while (asyncLoad != null && !asyncLoad.isDone) {
			yield return null;
		}

		isStarting = false;
		Destroy(gameObject);
	}
}
