using UnityEngine;

/// <summary>
/// Hides its parent gate when the player bumps it.
/// </summary>
public class GateUnlocker : MonoBehaviour
{
    [SerializeField]
    public GameObject ugandanLock;
    // Start is called before the first frame update
    void Start()
    {
        // Overrides any value from the inspector; the parent is always the lock.
        ugandanLock = transform.parent.gameObject;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            ugandanLock.SetActive(false);
        }
    }
}
