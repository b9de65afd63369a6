/*
 * Returns false when the attached collider's bounds intersect camera c's view frustum, and true
 * when they lie wholly outside it.
 */
using UnityEngine;

public class CzyMnieWidac : MonoBehaviour {

    public Camera c;

    public bool JakMnieWidac()
    {
        Plane[] cm = GeometryUtility.CalculateFrustumPlanes(c);
        if (GeometryUtility.TestPlanesAABB(cm, GetComponent<Collider>().bounds))
        {
            // Inside frustum
            return false;
        }
        return true;
    }
}
