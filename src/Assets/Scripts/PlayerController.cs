/*
 * Moves the object from the horizontal and vertical input axes at moveSpeed units per second,
 * keeping it inside the boundaryMin to boundaryMax box.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed = 5f; 
    public Vector2 boundaryMin; 
    public Vector2 boundaryMax; 

    void Update()
    {
        HandleMovement();
    }

    void HandleMovement()
    {
        float moveX = Input.GetAxis("Horizontal");
        float moveY = Input.GetAxis("Vertical");

        Vector2 movement = new Vector2(moveX, moveY) * moveSpeed * Time.deltaTime;
        Vector2 newPosition = (Vector2)transform.position + movement;
        // Clamping each axis on its own lets the object slide along an edge: with boundaryMax.x at
        // 5, an x of 5.2 becomes 5 while y still changes.
        newPosition.x = Mathf.Clamp(newPosition.x, boundaryMin.x, boundaryMax.x);
        newPosition.y = Mathf.Clamp(newPosition.y, boundaryMin.y, boundaryMax.y);
        transform.position = newPosition;
    }
}
