/*
 * Loads the named scene at once when start_loading is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading_screen : MonoBehaviour {

	public void start_loading(string scene_name)
	{
		SceneManager.LoadScene(scene_name);
	}

}
