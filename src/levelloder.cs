/*
 * Loads the scene at the saved level's build index on start, or a random scene after level 30.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelloder : MonoBehaviour {
	void Start () {
        if (PlayerPrefs.GetInt("level") > 30)
        {
            // Integer Random.Range excludes 31, so this picks a scene index from 1 to 30.
            SceneManager.LoadScene(Random.Range(1,31));
            Debug.Log(PlayerPrefs.GetInt("level"));
        }
        else
        SceneManager.LoadScene(PlayerPrefs.GetInt("level", 1));
    }
}
