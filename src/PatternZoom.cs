/*
 * Animates the finished pattern away after a level completes. The level-complete event starts a
 * coroutine that sets patternComplete after 0.5 seconds and startZoom 2 seconds later. Update then
 * grows the x and y scale up to 2, moves the object forward and up, and tilts it about x until it
 * passes a z limit. At that point it raises EventZoomOutComplete once.
 * ToggleViews.instance.isClose, read each frame, decides which limits and speeds apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PatternZoom : MonoBehaviour
{
    bool patternComplete = false;
    bool startZoom = false;
    bool zoomComplete = false;

    public float expandSpeed;
    public float zoomSpeed;
    public float zoomSpeed2;
    public float riseSpeed;
    public float riseSpeed2;
    public float rotateSpeed;
    public float rotateSpeed2;

    void OnEnable()
    {
        GameEvents.EventLevelComplete += StartSequence;
    }
    void OnDisable()
    {
        GameEvents.EventLevelComplete -= StartSequence;
    }

    void Update()
    {
        ExpandOut();
    }

    void StartSequence()
    {
        StartCoroutine(StartSequenceCR());
    }
    IEnumerator StartSequenceCR()
    {
        yield return new WaitForSeconds(0.5f); // delay before the Pattern expands
        patternComplete = true;
        yield return new WaitForSeconds(2f); // after Pattern expands, then Constellation Zooms out
        startZoom = true;
    }

    void ExpandOut()
    {
        if (ToggleViews.instance.isClose)
        {
            // Scale grows only on x and y, at expandSpeed per second, and stops once x reaches 2,
            // possibly overshooting by one frame's step.
            if (transform.localScale.x < 2 && patternComplete)
            {
                transform.localScale += new Vector3(expandSpeed, expandSpeed, 0) * Time.deltaTime;
            }
            if (transform.position.z < 250 && startZoom)
            {
                // Translate moves in local space, so once the tilt begins the movement follows the
                // tilted axes, while the stop checks use world z and y.
                transform.Translate(Vector3.forward * Time.deltaTime * zoomSpeed);
            }
            if (transform.position.y < 50 && startZoom)
            {
                transform.Translate(Vector3.up * Time.deltaTime * riseSpeed);
            }
            if (startZoom && !zoomComplete) //rotating on x axis
            {
                transform.eulerAngles -= new Vector3(rotateSpeed, 0, 0) * Time.deltaTime;
            }
            // zoomComplete makes the event fire at most once and also ends the rotation. The close
            // view finishes at z 250 and the far view at z 350.
            if (transform.position.z >= 250 && !zoomComplete)
            {
                zoomComplete = true;
                GameEvents.CallZoomOutComplete();
            }

        }
        // Mirrors the close branch with zoomSpeed2, riseSpeed2 and rotateSpeed2 and a z limit of
        // 350. Because isClose is read each frame, switching views mid-zoom changes which limits
        // apply.
        if (!ToggleViews.instance.isClose)
        {
            if (transform.localScale.x < 2 && patternComplete)
            {
                transform.localScale += new Vector3(expandSpeed, expandSpeed, 0) * Time.deltaTime;
            }
            if (transform.position.z < 350 && startZoom)
            {
                transform.Translate(Vector3.forward * Time.deltaTime * zoomSpeed2);
            }
            if (transform.position.y < 50 && startZoom)
            {
                transform.Translate(Vector3.up * Time.deltaTime * riseSpeed2);
            }
            if (startZoom && !zoomComplete) //rotating on x axis
            {
                transform.eulerAngles -= new Vector3(rotateSpeed2, 0, 0) * Time.deltaTime;
            }
            if (transform.position.z >= 350 && !zoomComplete)
            {
                zoomComplete = true;
                GameEvents.CallZoomOutComplete();
            }
        }

    }

}
