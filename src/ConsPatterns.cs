using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the constellation patterns, inactive in the scene, and activates only this level's one.
/// </summary>
public class ConsPatterns : MonoBehaviour
{
    public static ConsPatterns instance;

    public List<GameObject> consPatternsList = new List<GameObject>();

    void Awake()
    {
        instance = this;

        int pattern = LevelTracker.instance.isRandomeConstellation ? LevelTracker.instance.randomConstellation : LevelTracker.instance.currentLevel;
        for (int i = 0; i < consPatternsList.Count; i++)
        {
            consPatternsList[i].SetActive(i == pattern);
        }
    }
}
