using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both modes read the Target component on targethol every frame, so targethol needs one.
/// </summary>
public class TargetHealthDis : MonoBehaviour
{
    public Text text;
    public Transform targethol;
    /// <summary>
    /// When true, the label shows airhealth instead of health.
    /// </summary>
    public bool airtgt;
    
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();// get the Text component from the object that is running this script
    }

    // Update is called once per frame
    void Update()
    {
        // if target is not airborne
        if (airtgt == false)
        {
            // get the current dis/en target health counter
            Target targetcs = targethol.GetComponent<Target>();
            // change to give text to show target info
            text.text = "Health: " + targetcs.health;
        }
        // if target is airborne change to showing air health instead
        else if (airtgt == true)
        {
            // get the current air target health counter
            Target targetcs = targethol.GetComponent<Target>();
            // change to give text to show target info
            text.text = "Health: " + targetcs.airhealth; 
        }
    }
}
