/*
 * Moves the player from the keyboard axes. Update reads the input and turns the first child toward
 * it, and FixedUpdate moves the Rigidbody by the stored input. CanMove, which hazards set false on
 * death, zeroes that input. The IsWalking animator flag also gates the Deplacement loop, so the
 * sound starts and stops once per change.
 */
using UnityEngine;

public class MovementPlayer : MonoBehaviour
{
    Vector3 direction;
    Quaternion targetRotation;
    Quaternion childRotation;
    public int speed = 10;
    public float turnSpeed = 0.5f;
    Vector3 input;
    Animator animator;
    public bool CanMove = true;
    public GameObject head;

    private bool crouch = true;

    //Rigidbody
    private Rigidbody rb;
    AudioManager audioManager;

    void Start()
    {
        // Turning is applied to child 0, not to this object, so the Rigidbody's own rotation is
        // left alone.
        targetRotation =transform.GetChild(0).transform.rotation;
        animator = GetComponent<Animator>();

        rb = GetComponent<Rigidbody>();

        audioManager = FindObjectOfType<AudioManager>();
    }

    void Update()
    {
        
        Movement();
        
    }

    void Movement()
    {
        if (!CanMove)
        {
            audioManager.StopAudio("Deplacement");
            input = Vector3.zero;
            return;
        }
        // GetAxis is smoothed, so movement eases out briefly after release, while the raw check
        // below stops turning at once.
        input = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));

        direction = new Vector3(input.x, 0, input.z);

        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            // The position terms cancel, so the look direction is the input direction.
            targetRotation = Quaternion.LookRotation(direction + transform.position - transform.position);

            childRotation = transform.GetChild(0).transform.rotation;

            // Slerp with deltaTime × 5 closes part of the remaining angle each frame.
            transform.GetChild(0).transform.rotation = Quaternion.Slerp(childRotation, targetRotation, Time.deltaTime * 5);

            if (!animator.GetBool("IsWalking"))
            {
                animator.SetBool("IsWalking",true);
                audioManager.PlayAudio("Deplacement");
            }
        }
        else
        {
            if (animator.GetBool("IsWalking"))
            {
                animator.SetBool("IsWalking",false);
                audioManager.StopAudio("Deplacement");
            }
        }
    }

    void FixedUpdate()
    {
        // Example: speed 10, full input and a fixedDeltaTime of 0.02 give 0.2 units per physics
        // step. A diagonal input of (1,0,1) moves about 1.41 times as far.
        rb.MovePosition(rb.position + input * speed * Time.fixedDeltaTime);
    }
}
