/*
 * Fades a full-screen image to white over two seconds and then loads a scene; the called flag lets
 * only the first load or new-game request run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainMenuFadeOut : MonoBehaviour
{
    [SerializeField] Image img;
    bool called = false;
    float fadeTimeout = 2f;
    Color whitefull = new Color(1f, 1f, 1f, 1f);
    Color whiteNone = new Color(1f, 1f, 1f, 0f);
    WaitForFixedUpdate wfu = new WaitForFixedUpdate();

    public void LoadGame()
    {
        if (!called)
        {
            called = true;
            SaveLoad.dataLoadRequest = true;
            StartCoroutine(FadeIt(2f, "MainLevel"));
        }
    }

    public void NewGame()
    {
        if (!called)
        {
            called = true;
            StartCoroutine(FadeIt(2f, "introLevel"));
        }
    }

    //fade the screen to white, then load the requested scene
    IEnumerator FadeIt(float t, string level)
    {
        GetComponent<GraphicRaycaster>().enabled = true; //block clicks while fading
        float tmax = t;

        while (t > 0)
        {
            // amount = 1 - t/tmax: with tmax 2, t = 2 gives 0, t = 1 gives 0.5, and the last step
            // before loading is just under 1.
            float amount = 1f - 1f / tmax * t;
            img.color = Color.Lerp(whiteNone, whitefull, amount);
            t -= Time.deltaTime;
            yield return wfu;
        }

        SceneManager.LoadScene(level);
    }
}
