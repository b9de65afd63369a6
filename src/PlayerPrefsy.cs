/*
 * Debug actions that either delete every saved pref or give 3 stars to missions 0 to 9. Both
 * reload Menu, where the mission buttons read the prefs again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerPrefsy : MonoBehaviour
{
    public void ResetGry()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Menu");
    }

    public void UnlockAll()
    {
        // Gives missions 0 to 9 three stars each. Each mission unlocks when the one before it has
        // stars, so this opens all of them.
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("gwiazdki" + i, 3);
        }
        SceneManager.LoadScene("Menu");
    }

}
