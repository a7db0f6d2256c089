/*
 * Declares a MonoBehaviour with no fields or methods, so attaching it has no effect.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
}
