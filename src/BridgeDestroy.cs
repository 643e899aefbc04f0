/*
 * Removes this whole object the first time a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class BridgeDestroy : MonoBehaviour
{
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.CompareTag("Player"))
        {
            Destroy(this.gameObject);
        }
    }
}
