using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Moves to scene index levelTo when the player or a "helic" object enters, or when called
/// directly. The saved level counter is set to 0, or to nextCur in demo mode.
/// </summary>
public class SceneTranslator : MonoBehaviour
{
    public int levelTo;
    public bool heroenable;
    public GameObject panelLoading;
    public Slider sli;
    [Header("DEMO")]
    public bool demo;
    public int nextCur;

    bool entered;

    private void OnEnable()
    {
        entered = false;
    }

    IEnumerator LoadAsyn()
    {
        AsyncOperation oper = SceneManager.LoadSceneAsync(levelTo);

        while (!oper.isDone)
        {
            // Async loading reports at most 0.9 until activation, so dividing by 0.9 maps the bar
            // to 0..1; e.g. progress 0.45 shows 0.5.
            float progress = Mathf.Clamp01(oper.progress / 0.9f);
            sli.value = progress;
            yield return null;
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only "Player" or "helic" tags fire the transition, and only once.
        if ((collision.CompareTag("Player") || collision.CompareTag("helic")) && !entered)
        {
            GoToLev();
        }
    }

    public void StartCor()
    {
        StartCoroutine(LoadAsyn());
    }

    public void GoToLev()
    {
        if (!demo)
        {
            CameraNovem.init.FadeToBlack(true, levelTo);
            Hero.instance.gameObject.SetActive(heroenable);
            panelLoading.SetActive(true);
            PlayerPrefs.SetInt("curLevel", 0);
            StartCoroutine(LoadAsyn());
        }
        else
        {
            // In demo mode an already active loading panel marks a transition in progress, so
            // repeat triggers are ignored.
            if (!panelLoading.activeInHierarchy)
            {
                CameraNovem.init.FadeToBlack(true, levelTo);
                Hero.instance.gameObject.SetActive(heroenable);
                PlayerPrefs.SetInt("curLevel", nextCur);
                // Loading starts two seconds later, leaving time for the fade before the scene
                // swap begins.
                Invoke("StartCor", 2f);
                panelLoading.SetActive(true);
            }
        }
        entered = true;
    }

    public void SimpleLoadLevMenu(int x)
    {
        // A negative argument quits the application instead of loading.
        if (x < 0)
        {
            Application.Quit();
            return;
        }
        SceneManager.LoadScene(levelTo);
    }
}
