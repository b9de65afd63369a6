/*
 * Controls Time.timeScale and remembers the chosen speed, 1 or 2, so a resume returns to it.
 * CzasStop and CzasStart mark a gameplay pause. The options pair pauses too, but resumes only when
 * no gameplay pause is in effect. Przyspiesz and Zwolnij write Time.timeScale directly, so they
 * also end any pause.
 */
using UnityEngine;

public class CzasStartStop : MonoBehaviour
{
    private bool jestJuzZatrzymany;
    private float zapamietajTimeScale = 1;

    void Start() {
        zapamietajTimeScale = 1;
        Time.timeScale = zapamietajTimeScale;
    }

    public void Przyspiesz()
    {
        zapamietajTimeScale = 2f;
        Time.timeScale = zapamietajTimeScale;

    }

    public void Zwolnij()
    {
        zapamietajTimeScale = 1;
        Time.timeScale = zapamietajTimeScale;
    }

    public void CzasStart()
    {
        Time.timeScale = zapamietajTimeScale;
        jestJuzZatrzymany = false;
    }

    public void CzasStop()
    {
        Time.timeScale = 0;
        jestJuzZatrzymany = true;
    }

    public void CzasStopDlaOpcji()
    {
        Time.timeScale = 0;
    }

    public void CzasStartDlaOpcji()
    {
        // With a gameplay pause active, closing options leaves time at 0.
        if (!jestJuzZatrzymany)
            Time.timeScale = zapamietajTimeScale;
    }

}
