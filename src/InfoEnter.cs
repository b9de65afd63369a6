using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the enter prompt only while Charalook.pointed is true, checked every frame; an empty
/// string hides it.
/// </summary>
public class InfoEnter : MonoBehaviour
{
    Text text;
    Transform player;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();// get the Text component from the object that is running this script
    }

    // Update is called once per frame
    void Update()
    {
        // if not pointing change text to nothing
        if (Charalook.pointed == false)
        {
            text.text = string.Empty; // make the text empty
        }
        // if pointing change text to the enter prompt
        else if (Charalook.pointed == true)
        {
            text.text = "Press E to Enter"; 
        }
    }
}
