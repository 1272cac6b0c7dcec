/*
 * Registers itself as the static instance on Awake and hides every assigned Auroras transform's
 * game object.
 */
using UnityEngine;

public class AuroraManager : MonoBehaviour
{

    public static AuroraManager instance;

    public Transform[] Auroras;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        for (int i = 0; i < Auroras.Length; i++)
        {
            Auroras[i].gameObject.SetActive(false);
        }
    }


}
