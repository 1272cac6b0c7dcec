/*
 * Builds the dot-and-line pattern from its child objects and plays the opening animation. Awake
 * spawns a Dot prefab under each DotSpawnGO and collects the Line, MovingDotTrigger and StaticDot
 * children in hierarchy order. It then links each line to its index, to the next moving dot and to
 * the next static dot's position, all by matching array index. Two seconds after Start it raises
 * the starting-animation event and drops each spawn point from height 100 back to its recorded
 * position, staggered by index, before raising the completion event. On level complete it spawns
 * an activation effect at every static dot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LinkingDots : MonoBehaviour
{
    public GameObject Dot;

    public DotSpawnGO[] dotSpawnArray;
    public Line[] LineArray;
    public MovingDotTrigger[] MovingDotArray;
    public StaticDot[] StaticDotArray;

    public List<Vector3> dotSpawnPosList = new List<Vector3>();
    public List<Vector3> moveDotPosList = new List<Vector3>();

    public static LinkingDots instance;
    
    void Awake()
    {
        dotSpawnArray = GetComponentsInChildren<DotSpawnGO>();
        // SpawnDots runs before the lookups below, so any Line, MovingDotTrigger or StaticDot
        // components on the spawned Dot prefabs are included in those arrays.
        SpawnDots();

        LineArray = GetComponentsInChildren<Line>();
        MovingDotArray = GetComponentsInChildren<MovingDotTrigger>();
        StaticDotArray = GetComponentsInChildren<StaticDot>();

        // These steps pair line i with moving dot i + 1 and static dot i + 1, so MovingDotArray
        // and StaticDotArray need at least as many entries as LineArray.
        AssignNextMovingDot();
        AssignIDtoLine();
        AssignNextStaticDot();

        MakeLinesTiny();
    }

    void Start()
    {
        // Set in Start rather than Awake, so other components cannot read it during their Awake.
        // PSManager reads it when the starting-animation event fires two seconds later.
        instance = this;
        Invoke("StartDotsAnimation", 2);
    }

    void OnEnable()
    {
        GameEvents.EventLevelComplete += PlayAllDotsPS;
    }
    void OnDisable()
    {
        GameEvents.EventLevelComplete -= PlayAllDotsPS;
    }

    /// <summary>
    /// One activation effect is spawned at each static dot's current position.
    /// </summary>
    void PlayAllDotsPS()
    {
        for (int i = 0; i < StaticDotArray.Length; i++)
        {
            PSManager.instance.PlaydotActivatedPS(StaticDotArray[i].transform.position);
        }
    }

    void SpawnDots()
    {
        for (int i = 0; i < dotSpawnArray.Length; i++)
        {
            GameObject Ddot = Instantiate(Dot, dotSpawnArray[i].transform.position, Quaternion.identity);
            Ddot.transform.parent = dotSpawnArray[i].transform;

            dotSpawnPosList.Add(dotSpawnArray[i].transform.position);
        }
    }

    void StartDotsAnimation()
    {
        GameEvents.CallDotStartingAnimation();

        for (int i = 0; i < StaticDotArray.Length; i++)
        {
            StaticDotArray[i].GetComponent<MeshRenderer>().enabled = false;
        }

        //to get dots out of the ground:
        float tempY;
        for (int i = 0; i < dotSpawnArray.Length; i++)
        {
            // Copies the recorded rest position and replaces only its y with 100, so the dot
            // starts high above its resting spot with x and z unchanged.
            moveDotPosList.Add(dotSpawnPosList[i]);
            tempY = moveDotPosList[i].y;
            tempY = 100;
            moveDotPosList[i] = new Vector3(moveDotPosList[i].x, tempY, moveDotPosList[i].z);
            dotSpawnArray[i].transform.position = moveDotPosList[i];

            if (GameManager.instance.isDevMode)
            {
                StartCoroutine(AnimateDotFAST(i));
            }
            else
            {
                StartCoroutine(AnimateDot(i));
            }
            
        }


    }
    IEnumerator AnimateDot(int i)
    {
        // Staggers the drops: dot i waits i/2 seconds, so with 4 dots they begin at 0, 0.5, 1 and
        // 1.5 seconds.
        yield return new WaitForSeconds(i/2f);
        StaticDotArray[i].GetComponent<MeshRenderer>().enabled = true;
        PSManager.instance.PlayDotShimmerPS2(i);        

        float tempY2 = moveDotPosList[i].y;
        // Drops 0.7 units per 0.02-second wait. From 100 to a rest height of 0 that takes 143
        // steps, at least 2.9 seconds, and can end up to 0.7 below the rest height.
        while (moveDotPosList[i].y > dotSpawnPosList[i].y)
        {
            tempY2 -= 0.7f;
            moveDotPosList[i] = new Vector3(moveDotPosList[i].x, tempY2, moveDotPosList[i].z);
            dotSpawnArray[i].transform.position = moveDotPosList[i];

            yield return new WaitForSeconds(0.02f);
        }
        PSManager.instance.StopDotShimmerPS2(i);
        StaticDotArray[i].DimStaticDot();
        yield return new WaitForSeconds(3);
        // Only the coroutine for the last index raises the completion event, three seconds after
        // that dot lands.
        if (i >= dotSpawnArray.Length -1) //called right before last dot is activated
        {
            GameEvents.CallDotStartingAnimationComplete();
        }
        

    }
    IEnumerator AnimateDotFAST(int i)
    {
        // Dev-mode variant: a 0.1-second stagger, drops of 2 units per 0.01 seconds, and a
        // one-second pause before the completion event.
        yield return new WaitForSeconds(i / 10f);
        StaticDotArray[i].GetComponent<MeshRenderer>().enabled = true;
        PSManager.instance.PlayDotShimmerPS2(i);

        float tempY2 = moveDotPosList[i].y;
        while (moveDotPosList[i].y > dotSpawnPosList[i].y)
        {
            tempY2 -= 2;
            moveDotPosList[i] = new Vector3(moveDotPosList[i].x, tempY2, moveDotPosList[i].z);
            dotSpawnArray[i].transform.position = moveDotPosList[i];

            yield return new WaitForSeconds(0.01f);
        }
        PSManager.instance.StopDotShimmerPS2(i);
        StaticDotArray[i].DimStaticDot();
        yield return new WaitForSeconds(1);
        if (i >= dotSpawnArray.Length - 1) //called right before last dot is activated
        {
            GameEvents.CallDotStartingAnimationComplete();
        }


    }

    /// <summary>
    /// The final line's next moving dot is a scene object found by name, which is null if no such
    /// object exists.
    /// </summary>
    void AssignNextMovingDot()
    {
        for(int i = 0; i < LineArray.Length; i++)
        {
            if(i == (LineArray.Length - 1))
            {
                LineArray[i].nextMovingDot = GameObject.Find("PH Last Moving Dot");
            }
            else
            {
                LineArray[i].nextMovingDot = MovingDotArray[i + 1].gameObject;
            }
        }
    }

    void AssignIDtoLine()
    {
        for(int i = 0; i < LineArray.Length; i ++)
        {
            LineArray[i].LineID = i;
        }
    }
    public void AssignNextStaticDot()
    {
        for (int i = 0; i < LineArray.Length; i++)
        {
            // The last line gets no next static dot and keeps whatever nextStaticDotPos it already
            // had.
            if (i == (LineArray.Length - 1))
            {
                continue;
            }
            else
            {
                LineArray[i].nextStaticDotPos = StaticDotArray[i + 1].transform.position;
            }
        }
    }

    void MakeLinesTiny()
    {
        for (int i = 0; i < LineArray.Length; i++)
        {
            
            // Every line renderer starts with a width of 0.01 at both ends.
            LineArray[i].GetComponent<LineRenderer>().startWidth = 0.01f;
            LineArray[i].GetComponent<LineRenderer>().endWidth = 0.01f;
        }
    }

}
