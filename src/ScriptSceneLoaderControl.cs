using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene transitions: StartLoadScene opens the SCENELOADER scene on top of the current one, and the
/// loader placed there loads the requested scene in the background. isStarting stays true from the
/// request until the requested scene has loaded, so screens can ignore input meanwhile.
/// </summary>
public class ScriptSceneLoaderControl : MonoBehaviour {

	public static bool isStarting = false;

	/// <summary>
	/// The requested scene until a loader takes it; null when nothing is waiting.
	/// </summary>
	private static string sceneToLoad = null;

	/// <summary>
	/// A request made while another one is running is ignored.
	/// </summary>
	public static void StartLoadScene(string sceneName) {
		if (isStarting) {
			return;
		}
		isStarting = true;
		sceneToLoad = sceneName;
		SceneManager.LoadScene("SCENELOADER", LoadSceneMode.Additive);
	}

	public static void StartLoadScene_For3DWorldMap(string sceneName) {
		StartLoadScene(sceneName);
	}

	// Use this for initialization
	void Start () {
		// Opened with nothing requested (the menu's Return key), the loader has nothing to do.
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
