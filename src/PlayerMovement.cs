/*
 * First-person movement on a CharacterController, run in FixedUpdate. A sphere check at
 * groundCheck sets isGrounded, input moves the body along its own axes, and a separate vertical
 * velocity carries gravity. Holding Left Shift sets isSprinting and picks the multiplier from the
 * keys held, the vent flag and the closed-door flag. The static Stamina.tired flag can block the
 * sprint boost.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;

    public float speed = 12f;
    public float gravity = -9.81f;
    public float groundDistance = 0.4f;

    public Transform groundCheck;
    public LayerMask groundMask;

    Vector3 velocity;
    private bool isGrounded;

    public bool isSprinting;
    public float sprintingMultiplier;

    // Start is called before the first frame update
    void Start()
    {
        sprintingMultiplier = 2f;
        finalDoorClose.closed = false;
    }

    void FixedUpdate()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        if(isGrounded && velocity.y < 0)
        {
             // A small negative value rather than zero keeps the controller pressed onto the
             // ground, so the next sphere check still finds it.
             velocity.y = -2f;
        }

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;
        if(isSprinting && Stamina.tired == false){
            move *= sprintingMultiplier;
        }

        controller.Move(move * speed * Time.fixedDeltaTime);

        // Gravity is added as an acceleration, so falling speed grows each step until the ground
        // check resets it.
        velocity.y += gravity * Time.fixedDeltaTime;

        controller.Move(velocity * Time.fixedDeltaTime);

        // Sprint state is set after this step's move, so a change of keys takes effect on the next
        // physics step. Holding S cancels the sprint. Holding A or D together with W lowers the
        // multiplier to 1.5, so a speed of 12 becomes 18 instead of 24.
        if(Input.GetKey(KeyCode.LeftShift)){
            if(Input.GetKey(KeyCode.S)){
                isSprinting = false;
            }else{
                isSprinting = true;
            }
            if(inVentCrawling.inVent == false){
                if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) {
                    if(Input.GetKey(KeyCode.W)){
                        sprintingMultiplier = 1.5f;
                    }else{
                        sprintingMultiplier = 2f;
                    }
                }else{
                    sprintingMultiplier = 2f;
                }
            }else{
                sprintingMultiplier = 1f;
            }
        }else{
            isSprinting = false;
        }

        if(finalDoorClose.closed){
            sprintingMultiplier = 1f;
        }
    }
}
