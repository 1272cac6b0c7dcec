using UnityEngine;

public class MovingDotTrigger : MonoBehaviour
{
    public Line _line;

    private Renderer rend;
    private AudioSource dotSFX;
    private Color dotColor;

    public bool dotTriggered = false;

    float dotRotateSpeed = 75f;

    void Awake()
    {
        rend = GetComponent<Renderer>();
        dotSFX = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Reads the shared material's tint, so this read creates no per-object material copy.
        dotColor = rend.sharedMaterial.GetColor("_TintColor");
    }

    void OnEnable()
    {
        GameEvents.EventDotStartingAnimationTriggered += TurnOffFirstDot;
        GameEvents.EventDotStartingAnimationComplete += TurnOnFirstDot;
    }
    void OnDisable()
    {
        GameEvents.EventDotStartingAnimationTriggered -= TurnOffFirstDot;
        GameEvents.EventDotStartingAnimationComplete -= TurnOnFirstDot;
    }

    void TurnOnFirstDot()
    {
        // Only the dot whose line has LineID 0 reacts; LinkingDots assigns IDs in hierarchy order,
        // so that is the first line.
        if(_line.LineID == 0)
        {
            GetComponent<MeshRenderer>().enabled = true;
            GetComponent<SphereCollider>().enabled = true;

            PSManager.instance.PlaydotActivatedPS(transform.position);
            // This plays SoundManager's sound, not the AudioSource held in dotSFX.
            SoundManager.instance.PlayDotActivatedSFX();
            
        }
        
    }
    void TurnOffFirstDot()
    {
        if (_line.LineID == 0)
        {
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
        }

    }

    void Update()
    {
        // The line's pointB sets the dot's position every frame, and the dot turns 75 degrees per
        // second about the down axis.
        transform.position = _line.pointB;
        transform.Rotate(Vector3.down * Time.deltaTime * dotRotateSpeed);
    }

    public void GazeEnter()
    {
        dotTriggered = true;
    }

    public void GazeExit()
    {
        dotTriggered = false;
    }

    public void PlayDotActivatedSFX()
    {
        dotSFX.Play();
    }
}
