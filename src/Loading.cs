/*
 * Loads the scene whose build index is in GameContants.currentScene asynchronously and spins
 * mStart as a loading indicator until the load finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Transform mStart;
    WaitForSeconds delay = new WaitForSeconds(0.01f);

    void Start()
    {
        StartCoroutine(LevelCoroutine(GameContants.currentScene)); //load the new level asynchronously from the LoadingScreen
        Resources.UnloadUnusedAssets();
    }

	IEnumerator LevelCoroutine (int sceneIndex)
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneIndex);
        async.allowSceneActivation = true;
		while(!async.isDone)
		{
			mStart.Rotate(0,0,500 * Time.deltaTime);
			// Each loop waits about 0.01 seconds and then one more frame, so the spin advances
			// only on the frames where the loop resumes.
			yield return delay;
			yield return null;
		}
	}
}
