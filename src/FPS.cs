/*
 * Shows frames per second in the Text on the same object. The value comes from
 * Time.smoothDeltaTime scaled by timeScale, and the text turns green at 30 or more and red below.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    Text txt;
    float deltaTime = 0.0f;
    float fps;
    // Use this for initialization
    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = 1.0f / Time.smoothDeltaTime * Time.timeScale;
        // The colour only switches from red or green, so a different starting colour never
        // changes.
        if (fps >= 30 && txt.color == Color.red)
            txt.color = Color.green;
        else if (fps < 30 && txt.color == Color.green)
            txt.color = Color.red;

        // Values under 100 get one leading zero: 45 shows "FPS: 045", but 7 shows "FPS: 07".
        if (fps < 100)
            txt.text = "FPS: 0" + (int)fps;
        else
            txt.text = "FPS: " + (int)fps;
    }
}
