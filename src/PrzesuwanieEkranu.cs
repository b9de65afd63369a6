/*
 * Touch camera control: one finger drags the rig across the map, two moving fingers shift it along
 * its local y axis by pinch distance, and afterwards the position is clamped to fixed bounds.
 * Enough movement calls img.DezaktywujButtony, with img taken from the UstawieniaGry found in
 * Start.
 */
using UnityEngine;

public class PrzesuwanieEkranu : MonoBehaviour {

    UstawieniaGry ug;
    IleMamGolda img;

    public Transform ustawKamere;

    public Camera c;
    public float speed;

    Vector3 moveVec;
    float actualDist;
    Vector2 dragStartPos;

    public float maxLewo = 180f;
    public float maxPrawo = 115f;
    public float maxGora = 110f;
    public float maxDol = 85f;

    void Awake()
    {
        // Start from the pose of the ustawKamere marker before any input is read.
        transform.position = ustawKamere.position;
        transform.rotation = ustawKamere.rotation;
    }


    // Use this for initialization
    void Start()
    {
        ug = FindObjectOfType<UstawieniaGry>();
        img = ug.img;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            Touch touch = Input.GetTouch(0); // get the touch
            switch (touch.phase)
            {
                case TouchPhase.Began: //check for the first touch
                    dragStartPos = touch.position;
                    moveVec = Vector2.zero;
                    
                    break;

                case TouchPhase.Moved: // update the moveVector as the finger is moved

                    transform.position = c.ScreenToWorldPoint(touch.position);
                    // Offset from where the finger went down, inverted so the view follows the
                    // drag, and scaled by speed.
                    moveVec = -(touch.position - dragStartPos) * speed;
                    float y = moveVec.y;
                    float x = moveVec.x;


                    int porownanie = 3;
                    // Any component beyond ±3 after scaling counts as a real drag rather than a
                    // tap.
                    if (y > porownanie || x > porownanie || y < -porownanie || x < -porownanie)
                    {
                        img.DezaktywujButtony();
                    }

                    // Screen y becomes local x and screen x becomes negative local z.
                    moveVec = new Vector3(y, 0, -x);
                    // Unscaled delta keeps dragging working when Time.timeScale is zero.
                    transform.Translate(moveVec * Time.unscaledDeltaTime);


                    break;

                case TouchPhase.Ended: //check for the last touch
                    dragStartPos = touch.position;
                    moveVec = Vector2.zero;

                    break;
            }
        }



        if (Input.touchCount == 2)
        {

            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);


            if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved)
            {
                img.DezaktywujButtony();
                Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

              
                float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

                // Positive when fingers spread: going from 200 to 220 pixels apart gives 20,
                // moving the rig 2 units down its local y.
                float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

                transform.Translate(0, deltaMagnitudeDiff * -0.1f, 0);

            }
        }

        // Bounds: x between maxDol and maxGora, height between 15 and 40, z between maxPrawo and
        // maxLewo.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, maxDol, maxGora), Mathf.Clamp(transform.position.y, 15f, 40f), Mathf.Clamp(transform.position.z, maxPrawo, maxLewo));

    }

}
