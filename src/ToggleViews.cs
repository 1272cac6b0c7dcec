using UnityEngine;

/// <summary>
/// Holds the view saved in the player prefs: close when it is 1, far otherwise.
/// </summary>
public class ToggleViews : MonoBehaviour
{
    public static ToggleViews instance;

    public bool isClose;

    void Awake()
    {
        instance = this;
        isClose = PlayerPrefsManager.GetToggleView() == 1;
    }
}
