/*
 * Starts loading the scene at LEVEL_INDEX on Start and copies the load's progress into
 * progressImg's fill amount each frame until the load finishes.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
    public Image progressImg;
    private const int LEVEL_INDEX = 3;

    private void Start()
    {
        StartCoroutine(SceneLoadCor());
    }

    IEnumerator SceneLoadCor()
    {
        if (progressImg != null)
            progressImg.fillAmount = 0f;

        var levelLoading = WelrinorSceneManager.LoadSceneAsync(LEVEL_INDEX);

        // A missing progressImg ends the loop at once, but the load itself continues.
        while (!levelLoading.isDone && progressImg != null)
        {
            yield return null;
            progressImg.fillAmount = levelLoading.progress;
        }
    }
}
