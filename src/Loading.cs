/*
 * Shows a loading screen whose text cycles through zero to three dots every 0.3 seconds, and
 * starts an asynchronous load of the "Main" scene. The animation coroutine restarts itself
 * forever, so the loading flag is what keeps the scene load to a single request.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Loading : GameClass
{
    private bool loading;
    public Text loadingText;
    private void Start()
    {
        StartCoroutine(LoadingIEnumerator());
    }

    public void LoadLevel()
    {
        if (!loading)
        {
            SceneManager.LoadSceneAsync("Main");
            loading = true;
        }
    }
    /// <summary>
    /// One 1.2-second cycle; LoadLevel is called in every cycle, but only the first call starts the
    /// load.
    /// </summary>
    IEnumerator LoadingIEnumerator()
    {
        loadingText.text = "Loading";
        yield return new WaitForSeconds(0.3f);
        loadingText.text = "Loading.";
        yield return new WaitForSeconds(0.3f);
        LoadLevel();
        loadingText.text = "Loading..";
        yield return new WaitForSeconds(0.3f);
        loadingText.text = "Loading...";
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(LoadingIEnumerator());
    }
}
