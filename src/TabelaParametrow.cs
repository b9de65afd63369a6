/*
 * Fixed balance tables for dzialko, rakieta, tesla and laser at levels 0 to 3. They give the
 * purchase price, the upgrade price, the shots per second, the damage per shot and the average
 * firepower built from them. Every table is a switch with no default that starts from 0, so a
 * level outside 0 to 3, or any other TypDzialka value, yields 0. The methods keep no state and
 * only call one another.
 */
using UnityEngine;

public class TabelaParametrow : MonoBehaviour
{
    /// <summary>
    /// Purchase prices double from type to type: 50, 100, 200, 400.
    /// </summary>
    public int IleKosztujeZakup(TypDzialka mt)
    {
        int zwroc = 0;
        switch (mt)
        {
            case TypDzialka.dzialko:
                zwroc = 50;
                break;
            case TypDzialka.rakieta:
                zwroc = 100;
                break;
            case TypDzialka.tesla:
                zwroc = 200;
                break;
            case TypDzialka.laser:
                zwroc = 400;
                break;
        }
        return zwroc;
    }


    public int IleKosztujeUpgrade(TypDzialka mt, int poziomTurreta)
    {
        // Each level adds the purchase price again: a rakieta at level 2 costs 100 × (2 + 1) =
        // 300, and level 0 costs the purchase price. The level is not range-checked here, so level
        // 5 gives 600.
        return IleKosztujeZakup(mt) * (poziomTurreta + 1);
    }

    /// <summary>
    /// liczba strzałów na sekundę * siła rażenia
    /// </summary>
    /// <param name="poziomTurreta"></param>
    /// <returns></returns>
    public float SredniaSilaOgnia(TypDzialka mt, int poziomTurreta)
    {
        float zwroc = 0;
        // For dzialko, rakieta and laser the result is rate times damage. For example, dzialko
        // level 1 gives 4.1 × 1.5 = 6.15, rakieta level 0 gives 0.3 × 30 = 9, and laser level 3
        // gives 14.7 × 12 = 176.4.
        switch (mt)
        {
            case TypDzialka.dzialko:
                zwroc = Szybkostrzelnosc(mt, poziomTurreta) * SilaOgniaTurreta(mt, poziomTurreta);
                break;
            case TypDzialka.rakieta:
                zwroc = Szybkostrzelnosc(mt, poziomTurreta) * SilaOgniaTurreta(mt, poziomTurreta);
                break;
            case TypDzialka.tesla:
                // The tesla instead divides a fixed figure per level by its rate of 9.8, without
                // SilaOgniaTurreta. Level 0 gives 13.3 / 9.8 ≈ 1.36 and level 3 gives 150 / 9.8 ≈
                // 15.3.
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 13.3f / Szybkostrzelnosc(mt, poziomTurreta);
                        break;
                    case 1:
                        zwroc = 30f / Szybkostrzelnosc(mt, poziomTurreta);
                        break;
                    case 2:
                        zwroc = 67f / Szybkostrzelnosc(mt, poziomTurreta);
                        break;
                    case 3:
                        zwroc = 150f / Szybkostrzelnosc(mt, poziomTurreta);
                        break;
                }
                break;
            case TypDzialka.laser:
                zwroc = Szybkostrzelnosc(mt, poziomTurreta) * SilaOgniaTurreta(mt, poziomTurreta);
                break;
        }
        return zwroc;
    }


    /// <summary>
    /// The tesla has the same rate of 9.8 at every level, so upgrades do not change its rate.
    /// </summary>
    public float Szybkostrzelnosc(TypDzialka mt, int poziomTurreta)
    {
        float zwroc = 0;
        switch (mt)
        {
            case TypDzialka.dzialko:
                // Cannon rate rises 2.5, 4.1, 5.3, 6.2; with its damage, average firepower goes
                // from 2.5 at level 0 to 15.5 at level 3.
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 2.5f;
                        break;
                    case 1:
                        zwroc = 4.1f;
                        break;
                    case 2:
                        zwroc = 5.3f;
                        break;
                    case 3:
                        zwroc = 6.2f;
                        break;
                }

                break;
            case TypDzialka.rakieta:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 0.3f;
                        break;
                    case 1:
                        zwroc = 0.5f;
                        break;
                    case 2:
                        zwroc = 0.8f;
                        break;
                    case 3:
                        zwroc = 1;
                        break;
                }
                break;
            case TypDzialka.tesla:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 9.8f;
                        break;
                    case 1:
                        zwroc = 9.8f;
                        break;
                    case 2:
                        zwroc = 9.8f;
                        break;
                    case 3:
                        zwroc = 9.8f;
                        break;
                }
                break;
            case TypDzialka.laser:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 5.4f;
                        break;
                    case 1:
                        zwroc = 7.4f;
                        break;
                    case 2:
                        zwroc = 8.4f;
                        break;
                    case 3:
                        zwroc = 14.7f;
                        break;
                }
                break;

        }
        return zwroc;
    }

    /// <summary>
    /// Siła rażenia pojedynczego strzału
    /// </summary>
    /// <param name="poziomTurreta"></param>
    /// <returns></returns>
    public float SilaOgniaTurreta(TypDzialka mt, int poziomTurreta)
    {

        float zwroc = 0;
        // Tesla damage a little more than doubles each level (80, 180, 400, 900), while dzialko
        // grows by 0.5 and rakieta by 5 per level.
        switch (mt)
        {
            case TypDzialka.dzialko:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 1;
                        break;
                    case 1:
                        zwroc = 1.5f;
                        break;
                    case 2:
                        zwroc = 2;
                        break;
                    case 3:
                        zwroc = 2.5f; 
                        break;
                }
                break;
            case TypDzialka.rakieta:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 30;
                        break;
                    case 1:
                        zwroc = 35;
                        break;
                    case 2:
                        zwroc = 40;
                        break;
                    case 3:
                        zwroc = 45;
                        break;
                }
                break;
            case TypDzialka.tesla:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 80;
                        break;
                    case 1:
                        zwroc = 180;
                        break;
                    case 2:
                        zwroc = 400;
                        break;
                    case 3:
                        zwroc = 900;
                        break;
                }
                break;
            case TypDzialka.laser:
                switch (poziomTurreta)
                {
                    case 0:
                        zwroc = 5;
                        break;
                    case 1:
                        zwroc = 7;
                        break;
                    case 2:
                        zwroc = 9;
                        break;
                    case 3:
                        zwroc = 12;
                        break;
                }
                break;
        }
        return zwroc;
    }
}
