/*
 * Loads the scene named by level, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadExamples : MonoBehaviour {

	public void LoadExample (string level) {
	        SceneManager.LoadScene (level); 
	}

}
