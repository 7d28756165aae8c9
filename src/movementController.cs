/*
 * Drives a player Rigidbody from configurable axes and keys: FixedUpdate applies horizontal
 * impulses capped by moveSpeed, while Update checks for ground, jumps and records the last pressed
 * direction, which fireControl shoots along. Flag and Base set hasFlag and flag.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class movementController : MonoBehaviour
{
    public Side side;

    public LayerMask layerMask;

    [Range(0, 100)]
    public float jumpForce = 10;

    [Range(0,100), Tooltip("Max speed player can move in any direction")]
    public float moveSpeed = 10;
    [Range(0, 100), Tooltip("How quickly the player gets to max speed")]
    public float moveAcceleration = 10;

    [Header("Last Direction")]
    public Direction direction;

    [Header("Input Sources")]
    public KeyCode jumpKey = KeyCode.Space;
    public string horizontalInput = "Horizontal";
    public string verticalInput = "Vertical";
    public KeyCode fireKey = KeyCode.F;

    private Rigidbody rigidBody;
    private Vector2 inputDirection = Vector2.zero;
    private bool isGrounded;

    [HideInInspector]
    public bool hasFlag;
    [HideInInspector]
    public GameObject flag;

    public enum Direction
    {
        Up, Down, Left, Right
    }

    void Start()
    {
        rigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Jump();

        UpdateDirection();
    }

    void FixedUpdate()
    {

        // GetAxisRaw gives unsmoothed input, so movement starts and stops without easing.
        inputDirection = new Vector2(Input.GetAxisRaw(horizontalInput), Input.GetAxisRaw(verticalInput));
        Vector3 velocity = rigidBody.velocity;

        Vector2 move = new Vector2(inputDirection.x * moveAcceleration, 0);
        if (inputDirection.x != 0)
        {
            rigidBody.AddForce(move, ForceMode.Impulse);

            velocity.x = Mathf.Clamp(velocity.x, -moveSpeed, moveSpeed);
            rigidBody.velocity = velocity;
        }
        else if (isGrounded)
        {
            // With no horizontal input on the ground, x velocity is zeroed for an instant stop; in
            // the air the player keeps sideways momentum.
            velocity.x = 0;
            rigidBody.velocity = velocity;
        }
    }

    void Jump()
    {
        // Grounded means a ray cast one unit down from the object's pivot hits something on
        // layerMask; jumps are allowed only then.
        if(Physics.Raycast(transform.position, Vector3.down, 1, layerMask))
        {
            if (Input.GetKeyDown(jumpKey))
            {
                rigidBody.AddForce(Vector2.up * jumpForce, ForceMode.Impulse);
            }
            isGrounded = true;
        } else
        {
            isGrounded = false;
        }
    }
    
    /// <summary>
    /// Reads inputDirection as last set in FixedUpdate; the vertical checks run last so they win,
    /// e.g. input (1, 1) gives Up, and with no input the previous direction is kept.
    /// </summary>
    void UpdateDirection()
    {
        if(inputDirection.x > 0)
        {
            direction = Direction.Right;
        }
        if(inputDirection.x < 0)
        {
            direction = Direction.Left;
        }
        if(inputDirection.y > 0)
        {
            direction = Direction.Up;
        }
        if(inputDirection.y < 0)
        {
            direction = Direction.Down;
        }
    }
}
