/*
 * Moves a top-down 2D player from the Horizontal and Vertical axes and lets it open a door panel.
 * FixedUpdate moves the body while canMove is set, and refuses any step whose box at the target
 * overlaps a collider tagged Wall. Door triggers record the nearby DoorInteraction and show
 * doorPrompt. Update then checks for E to open that door's panel, and leaving the trigger hides
 * both the prompt and the panel.
 */
using UnityEngine;

public class PlayerLVL3Controller : MonoBehaviour
{
    public float moveSpeed = 5f;
    private bool canMove = true;
    public GameObject doorPrompt;
    private BoxCollider2D playerCollider;
    private Rigidbody2D rb;
    private bool isNearDoor = false;
    private DoorInteraction currentDoor;

    void Start()
    {
        canMove = true;
        playerCollider = GetComponent<BoxCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        doorPrompt.SetActive(false);
    }

    void Update()
    {
        HandleInteraction();
    }

    void FixedUpdate()
    {
        if (canMove == true)
        {
            HandleMovement();
        }
    }

    void HandleMovement()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");

        // Normalizing stops diagonal input from moving faster. Input (1,1) becomes about
        // (0.707,0.707), so at moveSpeed 5 and a 0.02 s fixed step, every step covers 0.1 units in
        // any direction.
        Vector2 desiredPosition = new Vector2(horizontal, vertical).normalized;

        if (desiredPosition.magnitude > 0)
        {
            Vector2 movement = rb.position + desiredPosition * moveSpeed * Time.fixedDeltaTime;

            // The test uses the box collider's size at the proposed centre, with no rotation. Any
            // overlap tagged Wall cancels the whole step, so the player stops rather than sliding
            // along the wall.
            Collider2D[] hits = Physics2D.OverlapBoxAll(movement, playerCollider.size, 0);
            bool canMove = true;

            foreach (Collider2D hit in hits)
            {
                // If we're about to move to a wall tile, we stop
                if (hit.CompareTag("Wall"))
                {
                    canMove = false;
                    break;
                }
            }

            if (canMove)
            {
                
                rb.MovePosition(movement);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Door"))
        {
            // currentDoor is null if the tagged object has no DoorInteraction, and
            // HandleInteraction then ignores E.
            currentDoor = collision.GetComponent<DoorInteraction>();
            isNearDoor = true;
            doorPrompt.SetActive(true); 
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Door"))
        {
            isNearDoor = false;
            doorPrompt.SetActive(false); 

            if (currentDoor != null)
            {
                // Walking out of the trigger also closes a panel that was opened with E.
                currentDoor.doorPanel.SetActive(false);
            }

            currentDoor = null;
        }
    }

    void HandleInteraction()
    {
        if (isNearDoor && Input.GetKeyDown(KeyCode.E)) 
        {
            if (currentDoor != null)
            {
               currentDoor.doorPanel.SetActive(true); 
               doorPrompt.SetActive(false);          
            }
        }
    }

    bool IsInArea(Vector2 position, string areaName)
    {
        return false;
    }

    public void AllowMovement()
    {
        canMove = true;
    }
}
