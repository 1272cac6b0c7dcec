using UnityEngine;

/// <summary>
/// Marks a dot's spawn point in a constellation pattern, for LinkingDots to find.
/// </summary>
public class DotSpawnGO : MonoBehaviour
{
}
