/*
 * Owns the dot particle effects. When the starting animation begins, it creates one stopped
 * shimmer effect as a child of each static dot, in StaticDotArray order. That order lets
 * LinkingDots play and stop dot i's shimmer by index. All shimmers play on level complete and stop
 * when the zoom-out finishes, and activation effects are spawned at a given position on request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PSManager : MonoBehaviour
{
    public ParticleSystem dotActivatedPS;
    public ParticleSystem dotShimmerPS;

    public static PSManager instance;

    public List<ParticleSystem> shimmerPSList = new List<ParticleSystem>();
	
    void Start()
    {
        // Set in Start, so it is not available to other components' Awake.
        instance = this;
    }

    void OnEnable()
    {
        GameEvents.EventDotStartingAnimationTriggered += SpawnDotShimmerPS;
        GameEvents.EventLevelComplete += PlayDotShimmerPS;
        GameEvents.EventZoomOutComplete += StopDotShimmerPS;
    }
    void OnDisable()
    {
        GameEvents.EventDotStartingAnimationTriggered -= SpawnDotShimmerPS;
        GameEvents.EventLevelComplete -= PlayDotShimmerPS;
        GameEvents.EventZoomOutComplete -= StopDotShimmerPS;
    }

    void SpawnDotShimmerPS()
    {
        // Reads LinkingDots.instance, which LinkingDots sets in its Start, two seconds before it
        // raises this event.
        for (int i = 0; i < LinkingDots.instance.StaticDotArray.Length; i++)
        {
            ParticleSystem PDot = Instantiate(dotShimmerPS, LinkingDots.instance.StaticDotArray[i].transform.position, Quaternion.identity);
            shimmerPSList.Add(PDot);
            PDot.transform.parent = LinkingDots.instance.StaticDotArray[i].transform;
            PDot.transform.localScale = new Vector3(1f, 1f, 1f);
            // Stopped right after spawning so each shimmer stays off until AnimateDot plays it for
            // its own dot.
            PDot.Stop();
        }
    }

    void PlayDotShimmerPS()
    {
        for (int i = 0; i < shimmerPSList.Count; i++)
        {
            shimmerPSList[i].Play();
        }
    }
    void StopDotShimmerPS()
    {
        for (int i = 0; i < shimmerPSList.Count; i++)
        {
            shimmerPSList[i].Stop();
        }
    }
    public void PlayDotShimmerPS2(int i)
    {
        shimmerPSList[i].Play();
    }
    public void StopDotShimmerPS2(int i)
    {
        shimmerPSList[i].Stop();
    }

    public void PlaydotActivatedPS(Vector3 PSLocation)
    {
        // Spawning it  
        Instantiate(dotActivatedPS, PSLocation, Quaternion.identity);
    }
}
