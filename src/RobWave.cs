/*
 * Spawns one path's enemies: each JedenaFala entry gives a prefab, a count, the delay between
 * spawns and a pause after the group. WyslijWrogow runs the groups in order at punkStartu, and the
 * other methods report totals computed from the same entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class JedenaFala
{
    public GameObject wrog;
    public int ile;
    public float jakCzesto;
    public float kiedyNastepny;
}

public class RobWave : MonoBehaviour {

    public Transform punkStartu;
    public Transform punkKoniec;

    [Header("Seria wrogow w malych porcjach z jednej sciezki")]
    public JedenaFala[] jf;

    [HideInInspector]
    public IleMamGolda img;
    [HideInInspector]
    public UstawieniaGry ug;
    [HideInInspector]
    public UruchomWave uw;

    public Vector3 GdzieKoniec()
    {
        return punkKoniec.position;
    }

    /// <summary>
    /// Counts every entry, including ones with no prefab: ile 5, jakCzesto 2, kiedyNastepny 3 adds
    /// 13 seconds.
    /// </summary>
    public float IleCzasuTrwaWawe()
    {
        float czas = 0f;
        for(int i = 0; i < jf.Length; i++)
        {
            czas += jf[i].ile * jf[i].jakCzesto + jf[i].kiedyNastepny;
        }


        return czas;
    }

    public void WyslijWrogow()
    {
        StartCoroutine(WysylamyWrogow());
    }

    public int SumaPojazdow()
    {
        int suma = 0;
        for(int j = 0; j < jf.Length; j++)
        {
            suma += jf[j].ile;
        }

        return suma;
    }

    void Awake()
    {
        uw = GetComponentInParent<UruchomWave>();
    }

    IEnumerator WysylamyWrogow()
    {
        for(int j = 0; j < jf.Length; j++)
        {
            // Entries without a prefab are skipped here but still counted by SumaPojazdow.
            if (jf[j].wrog == null)
                continue;

            int i = 0;

            while (i < jf[j].ile)
            {

                GameObject wrog = Instantiate(jf[j].wrog, punkStartu.position, Quaternion.identity);
                // Spawned enemies are parented under this object.
                wrog.transform.parent = transform;

                ZarzadzanieWrogiem zw = wrog.GetComponent<ZarzadzanieWrogiem>();

                // Only the final spawn of the final entry is flagged as last; if that entry has no
                // prefab, no spawn is flagged.
                if (j == jf.Length - 1 && i == jf[j].ile - 1)
                {
                    zw.JestemOstatni();
                }


                yield return new WaitForSeconds(jf[j].jakCzesto);

                i++;
            }

            yield return new WaitForSeconds(jf[j].kiedyNastepny);

        }

        yield return null;
    }
}
