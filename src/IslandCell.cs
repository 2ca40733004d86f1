using UnityEngine;

/// <summary>
/// The scroll content that holds the island's grounds.
/// </summary>
public class IslandCell : MonoBehaviour
{
}
