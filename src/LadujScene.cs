/*
 * Loads scenes and handles Escape. Levels are named "Level_" plus n, the current n is kept in the
 * "scenaNr" pref, and n+1 is shown to the player. Start keeps the screen awake, and an object
 * without a loading panel loads the menu at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LadujScene : MonoBehaviour
{
    public GameObject panelLoading;
    public Text textLoading;
    /// <summary>
    /// When true, Escape quits the app instead of loading the menu.
    /// </summary>
    public bool menu = false;

    private bool jedenRaz;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (panelLoading != null)
            panelLoading.SetActive(false);
        else
            LadujMenu();
    }

    /// <summary>
    /// Reloads the level saved in "scenaNr". A missing key gives Level_0.
    /// </summary>
    public void ZaladujScenePonownie()
    {
        int nrMapy = PlayerPrefs.GetInt("scenaNr");
        textLoading.text = "LOADING LEVEL " + (nrMapy + 1);
        panelLoading.SetActive(true);
        SceneManager.LoadScene("Level_" + nrMapy);
    }

    /// <summary>
    /// Saves the level before loading it, so a restart or NextLevel can find it again.
    /// </summary>
    public void ZapiszWKtoraMapeWszedles(int nrMapy)
    {
        PlayerPrefs.SetInt("scenaNr", nrMapy);
        panelLoading.SetActive(true);
        textLoading.text = "LOADING LEVEL " + (nrMapy + 1);
        SceneManager.LoadScene("Level_" + nrMapy);
    }

    public void NextLevel()
    {
        int nrMapy = PlayerPrefs.GetInt("scenaNr");
        int iloscScen = SceneManager.sceneCountInBuildSettings;
        // The build list is Start, Menu, then the levels, so level n is scene n + 2 and the next
        // level is scene n + 3; after the last level this goes to the menu.
        if (nrMapy + 3 < iloscScen)
        {
            panelLoading.SetActive(true);
            // ZapiszWKtoraMapeWszedles overwrites this text. With scenaNr 4 and 9 scenes, 7 < 9
            // holds, so Level_5 loads and "LOADING LEVEL 6" shows. With 7 scenes, the menu loads
            // instead.
            textLoading.text = "LOADING LEVEL " + (nrMapy + 1);
            ZapiszWKtoraMapeWszedles(nrMapy + 1);
        }
        else
            LadujMenu();
    }

    public void LadujMenu()
    {
        // The null checks let Start call this on objects without a loading panel or text.
        if (panelLoading != null)
            panelLoading.SetActive(true);
        if (textLoading != null)
            textLoading.text = "LOADING MENU";
        SceneManager.LoadScene("Menu");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only the first Escape acts, so repeated presses while a scene loads do nothing.
            if (!jedenRaz)
            {
                if (menu)
                {
                    Application.Quit();
                }
                else
                {
                    LadujMenu();
                }
                jedenRaz = true;
            }
        }
    }
}
