/*
 * Keeps level and pattern state across scene loads as a persistent singleton. It resets the level
 * on game start and recomputes autoSlowFactor when the dot animation starts or the auto-slow
 * setting changes. On game start, next level and another level, it picks a random pattern index
 * not yet used. Those picks are remembered in PatternAlreadyUsedList until a restart clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelTracker : MonoBehaviour
{
    public static LevelTracker instance;

    public int currentLevel;
    public int currentSkyBox;
    public int startingLevel;
    public int randomConstellation;
    public int calmnessRatingStart, calmnessRatingEnd;

    public bool isAutoSlow;
    public bool isRandomeConstellation = true;

    public int sessionLength = 3;

    public float autoSlowFactor = 25;

    int numberOfPatterns = 10;

    public List<int> PatternAlreadyUsedList = new List<int>();

    void Awake()
    {
        // The first LevelTracker is kept; a later copy, such as one in a reloaded scene, destroys
        // its own game object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        // The level starts at startingLevel, but EventGameStart later sets it to 0.
        currentLevel = startingLevel;        
    }

    void OnEnable()
    {
        GameEvents.EventDotStartingAnimationTriggered += RecalculateAutoSlowFactor;
        GameEvents.EventAutoSlowChanged += RecalculateAutoSlowFactor;
        GameEvents.EventGameStart += ResetCurrentLevel;
        // Only a restart clears the used-pattern list; game start resets the level but keeps
        // earlier picks.
        GameEvents.EventRestart += ClearRandomList;
        GameEvents.EventGameStart += PickRandomConstellation;
        GameEvents.EventLoadNextLevel += PickRandomConstellation;
        GameEvents.EventAnotherLevel += PickRandomConstellation;
    }

    void OnDisable()
    {
        GameEvents.EventDotStartingAnimationTriggered -= RecalculateAutoSlowFactor;
        GameEvents.EventAutoSlowChanged -= RecalculateAutoSlowFactor;
        GameEvents.EventGameStart -= ResetCurrentLevel;
        GameEvents.EventRestart -= ClearRandomList;
        GameEvents.EventGameStart -= PickRandomConstellation;
        GameEvents.EventLoadNextLevel -= PickRandomConstellation;
        GameEvents.EventAnotherLevel -= PickRandomConstellation;
    }

    void ResetCurrentLevel()
    {
        currentLevel = 0;
    }

    void RecalculateAutoSlowFactor()
    {
        if (isAutoSlow)
        {
           // Lowers the factor linearly from 25. With sessionLength 3, levels 0, 1 and 2 give 25,
           // 20 and 15.
           autoSlowFactor = 25f - ((15f/sessionLength) * currentLevel);
        }
        else
        {
            autoSlowFactor = 25f;
        }
        
    }

    void PickRandomConstellation()
    {        
        // Up to 100 tries for an unused pattern. On failure, e.g. after all 10 are used, the list
        // is cleared and pattern 0 is used and recorded as used.
        for (int i = 0; i < 100; i ++)
        {
            // True means the pick was already used, so the loop tries again. False means the pick
            // was new and has already been recorded.
            if (PickRandomThenCheckIfAlreadyUsed())
            {
                continue;
            }
            else
            {
                return;
            }
        }
        print("pick random limit reached");
        ClearRandomList();
        randomConstellation = 0;
        PatternAlreadyUsedList.Add(randomConstellation);
    }

    bool PickRandomThenCheckIfAlreadyUsed()
    {
        // The integer overload of Random.Range excludes its upper bound, so with numberOfPatterns
        // 10 the pick is 0 to 9.
        randomConstellation = Random.Range(0, numberOfPatterns);

        for (int i = 0; i < PatternAlreadyUsedList.Count; i++)
        {
            if (randomConstellation == PatternAlreadyUsedList[i])
            {
                return true;                
            }
        }
        // Only new picks are appended, so the list never holds the same index twice.
        PatternAlreadyUsedList.Add(randomConstellation);
        return false;
    }

    void ClearRandomList()
    {
        PatternAlreadyUsedList.Clear();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            PickRandomConstellation();
        }
    }
}
