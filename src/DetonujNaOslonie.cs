/*
 * Any collider entering this trigger calls Wybuch on the linked missile.
 */
using UnityEngine;

public class DetonujNaOslonie : MonoBehaviour
{
    public LotRakiety lr;
    void OnTriggerEnter(Collider other)
    {
        lr.Wybuch();
    }
}
