using UnityEngine;

/// <summary>
/// Draws the line from its own dot (pointA) to pointB. While its moving dot is gazed, pointB grows
/// toward the next static dot; on arrival the next moving dot takes over. The last line completes
/// the level instead.
/// </summary>
public class Line : MonoBehaviour
{
    public MovingDotTrigger _movingDotTrigger;

    public int LineID;
    public GameObject nextMovingDot;
    public Vector3 nextStaticDotPos;
    public Vector3 pointA;
    public Vector3 pointB;

    private LineRenderer lineRend;
    private float lineWidth;

    private bool lineStarted = false;
    private bool lineComplete = false;

    void Awake()
    {
        lineRend = GetComponent<LineRenderer>();
        // Read before LinkingDots makes the lines tiny, so the redraw can restore it.
        lineWidth = lineRend.startWidth;
    }

    void OnEnable()
    {
        GameEvents.EventZoomOutComplete += RedrawLine;
    }
    void OnDisable()
    {
        GameEvents.EventZoomOutComplete -= RedrawLine;
    }

    void Update()
    {
        pointA = transform.position;
        // Until it starts to grow, pointB stays on its dot as the dot falls into place.
        if (!lineStarted)
        {
            pointB = pointA;
        }

        if (_movingDotTrigger.dotTriggered && !lineComplete)
        {
            if (LineID == LinkingDots.instance.LineArray.Length - 1)
            {
                lineComplete = true;
                GameEvents.CallLevelComplete();
            }
            else
            {
                lineStarted = true;
                pointB = Vector3.MoveTowards(pointB, nextStaticDotPos, LevelTracker.instance.autoSlowFactor * Time.deltaTime);
                if (pointB == nextStaticDotPos)
                {
                    CompleteLine();
                }
            }
        }

        lineRend.SetPosition(0, pointA);
        lineRend.SetPosition(1, pointB);
    }

    void CompleteLine()
    {
        lineComplete = true;

        _movingDotTrigger.GetComponent<MeshRenderer>().enabled = false;
        _movingDotTrigger.GetComponent<SphereCollider>().enabled = false;
        nextMovingDot.GetComponent<MeshRenderer>().enabled = true;
        nextMovingDot.GetComponent<SphereCollider>().enabled = true;

        PSManager.instance.PlaydotActivatedPS(nextStaticDotPos);
        _movingDotTrigger.PlayDotActivatedSFX();
    }

    /// <summary>
    /// After the zoom the dots stand elsewhere, so the lines are drawn again at their full width.
    /// </summary>
    void RedrawLine()
    {
        LinkingDots.instance.AssignNextStaticDot();
        pointA = transform.position;
        if (lineComplete && LineID < LinkingDots.instance.LineArray.Length - 1)
        {
            pointB = nextStaticDotPos;
        }
        lineRend.startWidth = lineWidth;
        lineRend.endWidth = lineWidth;
        lineRend.SetPosition(0, pointA);
        lineRend.SetPosition(1, pointB);

        if (LineID == LinkingDots.instance.LineArray.Length - 1)
        {
            GameEvents.CallLineRedrawComplete();
        }
    }
}
