/*
 * Drives scene flow and the on-screen buttons in response to GameEvents. Start hides all buttons
 * and both button rows, then tints the line material by the current skybox index. Listeners reveal
 * buttons as the dot animation and the line redraw finish. Level, restart, end-session and
 * recenter events each start a coroutine that waits delayForFade seconds and then loads a scene by
 * name. Level progress lives in LevelTracker.instance, which the next-level listener advances with
 * wrap-around.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Borodar.FarlandSkies.NebulaOne;
using Borodar.FarlandSkies.Core.Helpers;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Assigned on every Awake, so it refers to the most recently awakened GameManager; LinkingDots
    /// reads isDevMode through it.
    /// </summary>
    public static GameManager instance;

    public bool isDevMode;
    public bool isLieDown;

    public float delayForFade;
    public int skyBoxNumber;

    /// <summary>
    /// Indexed by skyBoxNumber in SetLineColor, so it needs an entry for every
    /// SkyNebulaPickerNumber the skybox manager can report.
    /// </summary>
    public Color[] LineColors = new Color[12];
    public Material lineMat1; 
    public Color lineColor;

    public Button continueButton;
    public Button endSessionButton;
    public Button startOverButton;

    public GameObject Row1Buttons;
    public GameObject Row2Buttons;

    

    void Awake()
    {        
        instance = this;
        
    }
    void Start () 
    {
        SetPlayerPrefs();
        TurnCertainButtonsOnOff();
        SetLineColor();
    }

    void SetLineColor()
    {
        // When no SkyboxCycleManager exists, the material keeps whatever tint it already has.
        if (SkyboxCycleManager.Instance != null)
        {
            skyBoxNumber = SkyboxCycleManager.Instance.SkyNebulaPickerNumber;
            lineMat1.SetColor("_TintColor", LineColors[skyBoxNumber]);
        }

    }
    void TurnCertainButtonsOnOff()
    {
        // All three end-of-level buttons and both rows start hidden; the dot-drop and line-redraw
        // listeners reveal them later.
        continueButton.gameObject.SetActive(false);
        endSessionButton.gameObject.SetActive(false);
        startOverButton.gameObject.SetActive(false);
        Row1Buttons.SetActive(false);
        Row2Buttons.SetActive(false);
    }

    

    void OnEnable()
    {
        // EventResetLevel and EventGameStart both route to ListenerLoadScene1, so either one
        // reloads "01 Scene1" after the fade delay.
        GameEvents.EventDotStartingAnimationComplete += ListenerDotDropComplete;
        GameEvents.EventLoadNextLevel += ListenerLoadNextLevel;
        GameEvents.EventAnotherLevel += ListenerAnotherLevel;
        GameEvents.EventResetLevel += ListenerLoadScene1;
        GameEvents.EventLevelComplete += ListenerLevelComplete;
        GameEvents.EventLineRedrawComplete += ListenerLineRedrawComplete;
        GameEvents.EventGameStart += ListenerLoadScene1;
        GameEvents.EventRestart += ListenerRestart;
        GameEvents.EventEndSession += ListenerEndSession;
        GameEvents.EventLoadRecenterScene += ListenerRecenterScene;
        
    }
    void OnDisable()
    {
        GameEvents.EventDotStartingAnimationComplete -= ListenerDotDropComplete;
        GameEvents.EventLoadNextLevel -= ListenerLoadNextLevel;
        GameEvents.EventAnotherLevel -= ListenerAnotherLevel;
        GameEvents.EventResetLevel -= ListenerLoadScene1;
        GameEvents.EventLineRedrawComplete -= ListenerLineRedrawComplete;
        GameEvents.EventLevelComplete -= ListenerLevelComplete;
        GameEvents.EventGameStart -= ListenerLoadScene1;
        GameEvents.EventRestart -= ListenerRestart;
        GameEvents.EventEndSession -= ListenerEndSession;
        GameEvents.EventLoadRecenterScene -= ListenerRecenterScene;       
        
    }

    void ListenerDotDropComplete()
    {
        Row1Buttons.SetActive(true);
    }

    void ListenerLoadNextLevel()
    {
        // Wraps the level index. With 10 patterns in consPatternsList, level 9 goes back to 0 and
        // any lower level increments. Either way, the same scene reloads after the delay.
        if (LevelTracker.instance.currentLevel >= (ConsPatterns.instance.consPatternsList.Count - 1)) //if at end of list, reset to 0
        {
            LevelTracker.instance.currentLevel = 0;
            StartCoroutine(LoadLevelWithDelay());
        }
        else
        {
            LevelTracker.instance.currentLevel++;
            StartCoroutine(LoadLevelWithDelay());
        }
    }

    void ListenerAnotherLevel()
    {
        StartCoroutine(LoadLevelWithDelay());        
    }
    void ListenerLoadScene1()
    {
        StartCoroutine(ResetLevel());
    }

    void ListenerLineRedrawComplete()
    {
        // With sessionLength 3, levels 0 and 1 show only the continue button. At level 2 the
        // end-session and start-over buttons appear and EventEndOfSession is raised.
        if (LevelTracker.instance.currentLevel >= (LevelTracker.instance.sessionLength - 1))
        {
            endSessionButton.gameObject.SetActive(true);
            startOverButton.gameObject.SetActive(true);
            GameEvents.CallEndOfSession();
        }
        else
        {           
            continueButton.gameObject.SetActive(true);
        }
        
    }
    void ListenerLevelComplete()
    {
        Row1Buttons.SetActive(false);
        Row2Buttons.SetActive(false);
    }

    void ListenerRestart()
    {
        StartCoroutine(Restart());
    }
    void ListenerEndSession()
    {
        StartCoroutine(EndSession());
    }
    void ListenerRecenterScene()
    {
        StartCoroutine(RecenterScene());
    }
    /// <summary>
    /// Each of these coroutines waits delayForFade seconds of scaled time and then loads the named
    /// scene. By the time the load runs, every other handler of the triggering event has already
    /// finished.
    /// </summary>
    IEnumerator ResetLevel()
    {       
        yield return new WaitForSeconds(delayForFade);
        SceneManager.LoadScene("01 Scene1");

    }
    IEnumerator Restart()
    {
        yield return new WaitForSeconds(delayForFade);
        SceneManager.LoadScene("00 Start Menu");
    }
    IEnumerator EndSession()
    {
        yield return new WaitForSeconds(delayForFade);
        SceneManager.LoadScene("02 End Menu");
    }
    IEnumerator RecenterScene()
    {
        yield return new WaitForSeconds(delayForFade);
        SceneManager.LoadScene("01a Recenter");
    }

    void SetPlayerPrefs()
    {
        
    }

    /// <summary>
    /// Both test keys raise events directly, so Space runs the full level-complete sequence in
    /// every listener.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space)) //For testing
        {
            GameEvents.CallLevelComplete();
        }
        if (Input.GetKeyDown(KeyCode.E)) //For testing
        {
            GameEvents.CallEndOfSession();
        }
    }

    /// <summary>
    /// Loads the same scene as ResetLevel. It serves the next-level and another-level listeners, so
    /// LevelTracker has already updated its level and pattern when the load happens.
    /// </summary>
    IEnumerator LoadLevelWithDelay()
    {
        yield return new WaitForSeconds(delayForFade);
        SceneManager.LoadScene("01 Scene1");
    }
}
