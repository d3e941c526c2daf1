/*
 * Fades scenes in and out with a full-screen image: Start fades from black to clear, and loadScene
 * fades to black, then loads the named scene or quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public Image blackScreen;

    /// <summary>
    /// Called by SceneTrigger and TriggerIdle with a scene name, or "Quit".
    /// </summary>
    public void loadScene(string scene)
    {
        StartCoroutine(FadeOutOfScene(scene));
    }

    private void Start()
    {
        StartCoroutine("FadeIntoScene");
    }

    IEnumerator FadeIntoScene()
    {
        blackScreen.enabled = true;
        // Alpha drops from 1 by 0.05 every 0.05 seconds, about one second; the image is then
        // disabled so it stops drawing over the view.
        for(float alpha = 1f; alpha >= 0; alpha -= 0.05f)
        {
            Color newColor = blackScreen.GetComponent<Image>().color;
            newColor.a = alpha;
            blackScreen.GetComponent<Image>().color = newColor;
            yield return new WaitForSeconds(.05f);
        }
        blackScreen.enabled = false;
    }

    IEnumerator FadeOutOfScene(string Scene)
    {
        blackScreen.enabled = true;
        // Mirrors FadeIntoScene, raising alpha from 0 toward 1.
        for (float alpha = 0; alpha <= 1; alpha += 0.05f)
        {
            Debug.Log(alpha);
            Color newColor = blackScreen.GetComponent<Image>().color;
            newColor.a = alpha;
            blackScreen.GetComponent<Image>().color = newColor;
            yield return new WaitForSeconds(.05f);
        }
        // The name "Quit" is reserved to close the application instead of loading a scene; a
        // loaded scene starts black, so the screen stays black until then.
        if ("Quit" == Scene)
        {
            blackScreen.enabled = false;
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(Scene);
        }
    }
}
