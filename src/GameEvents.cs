/*
 * Central static event hub: components subscribe handlers to the static events in OnEnable,
 * unsubscribe in OnDisable, and raise an event through the matching Call method. Because the
 * events are static, subscriptions exist independently of the GameEvents component and its
 * instance field. Each Call method checks for null first, so raising an event that has no
 * subscribers does nothing.
 */
using UnityEngine;

public class GameEvents : MonoBehaviour {

    public static GameEvents instance;



    void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// One parameterless signature serves every event below, so a listener that needs data must
    /// read it from shared instances such as LevelTracker.instance.
    /// </summary>
    public delegate void GameEventsHandler();

    /// <summary>
    /// A multicast event runs its handlers synchronously, in subscription order, on the caller's
    /// stack; for example, CallLoadNextLevel runs the GameManager and LevelTracker handlers in the
    /// order their OnEnable calls subscribed them.
    /// </summary>
    public static event GameEventsHandler EventResetLevel, EventLoadNextLevel, EventAnotherLevel, 
        EventLevelComplete, EventZoomOutComplete, EventLineRedrawComplete, EventGameStart,
        EventRestart, EventEndOfSession, EventEndSession, EventToggleCons, 
        EventLoadRecenterScene, EventDotStartingAnimationTriggered, EventDotStartingAnimationComplete,
        EventAutoSlowChanged;

  
    public static void CallResetLevel()
    {
        if (EventResetLevel != null)
        {
            EventResetLevel();
        }
    }
    public static void CallLoadNextLevel()
    {
        if (EventLoadNextLevel != null)
        {
            EventLoadNextLevel();
        }
    }
    public static void CallAnotherLevel()
    {
        if (EventAnotherLevel != null)
        {
            EventAnotherLevel();
        }
    }
    public static void CallLevelComplete()
    {
        if (EventLevelComplete != null)
        {
            EventLevelComplete();
        }
    }
    public static void CallZoomOutComplete()
    {
        if (EventZoomOutComplete != null)
        {
            EventZoomOutComplete();
        }
    }
    public static void CallLineRedrawComplete()
    {
        if (EventLineRedrawComplete != null)
        {
            EventLineRedrawComplete();
        }
    }
    public static void CallGameStart()
    {
        if (EventGameStart != null)
        {
            EventGameStart();
        }
    }
    public static void CallRestart()
    {
        if (EventRestart != null)
        {
            EventRestart();
        }
    }
    public static void CallEndOfSession()
    {
        if (EventEndOfSession != null)
        {
            EventEndOfSession();
        }
    }
    public static void CallEndSession()
    {
        if (EventEndSession != null)
        {
            EventEndSession();
        }
    }
    public static void CallToggleCons()
    {
        if (EventToggleCons != null)
        {
            EventToggleCons();
        }
    }
    public static void CallLoadRecenterScene()
    {
        if (EventLoadRecenterScene != null)
        {
            EventLoadRecenterScene();
        }
    }
    /// <summary>
    /// Raises EventDotStartingAnimationTriggered; the method name leaves out "Triggered".
    /// </summary>
    public static void CallDotStartingAnimation()
    {
        if (EventDotStartingAnimationTriggered != null)
        {
            EventDotStartingAnimationTriggered();
        }
    }
    public static void CallDotStartingAnimationComplete()
    {
        if (EventDotStartingAnimationComplete != null)
        {
            EventDotStartingAnimationComplete();
        }
    }
    public static void CallAutoSlowChanged()
    {
        if (EventAutoSlowChanged != null)
        {
            EventAutoSlowChanged();
        }
    }
}
