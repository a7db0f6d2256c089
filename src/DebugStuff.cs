using UnityEngine;

/// <summary>
/// Holds no members; a placeholder component on the memory game's manager.
/// </summary>
public class DebugStuff : MonoBehaviour
{
}
