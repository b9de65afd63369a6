using UnityEngine;

/// <summary>
/// One arc of the tesla: redraws its LineRenderer framesPerSecond times a second from its own
/// position to target, as points points, the inner ones thrown aside at random by up to lineScale.
/// </summary>
public class LighteningScript : MonoBehaviour
{
    public Transform target;
    public int framesPerSecond = 8;
    public float lineScale = 1.5f;
    public int points = 2;

    private LineRenderer lr;
    private float nextDraw;

    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    public void SetFramesPerSecond(int fps)
    {
        framesPerSecond = fps;
    }

    public void SetLineScale(float scale)
    {
        lineScale = scale;
    }

    public void SetPoints(int count)
    {
        points = count;
    }

    void Update()
    {
        if (Time.time < nextDraw)
            return;
        nextDraw = Time.time + 1f / framesPerSecond;

        int count = Mathf.Max(points, 2);
        Vector3 start = transform.position;
        Vector3 end = target.position;
        lr.positionCount = count;
        for (int i = 0; i < count; i++)
        {
            Vector3 p = Vector3.Lerp(start, end, (float)i / (count - 1));
            // The ends stay on the tesla and its target; only the points between them jump.
            if (i > 0 && i < count - 1)
            {
                Vector3 direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
                p += direction.normalized * Random.Range(0f, lineScale);
            }
            lr.SetPosition(i, p);
        }
    }
}
