/*
 * Keeps the camera over its target inside fixed level bounds. The camera holds its own height, and
 * the offsets are added after clamping.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;

public class CameraFollow : MonoBehaviour
{
    public float initialZ;
    public float zDiff;

    [Header("Camera level borders")]
    public float zMax = 1.02f;
    public float xMax = 3.5f;
    public float zMin = 0.7f;
    public float xMin = 2.5f;

    public Transform target;
    public Transform playerTransform;
    public float xOffset;
    public float zOffset;
    
    private GameManager gm;
    private bool isInTransition;
    private Transform myDestination;

    void Start()
    {
        playerTransform = GameObject.Find("Player").transform;
        gm = FindObjectOfType<GameManager>();
        target = playerTransform;
    }
    
    private void LateUpdate()
    {
        // LateUpdate runs after the frame's movement. Example: target x 5 clamps to xMax 3.5,
        // giving 3.5 + xOffset, and target z 0.5 clamps up to zMin 0.7.
        transform.position = new Vector3(Mathf.Clamp(target.position.x, xMin, xMax) + xOffset, transform.position.y, Mathf.Clamp(target.position.z, zMin, zMax) + zOffset);
    }
    
    /// <summary>
    /// Stores the destination and places the camera at most 0.002 × deltaTime units from the
    /// target's position toward it.
    /// </summary>
    public void Transition(Transform destination)
    {
        isInTransition = true;
        myDestination = destination;
        
        transform.position = Vector3.MoveTowards(target.position, destination.position, 0.002f * Time.deltaTime);
    }
}
