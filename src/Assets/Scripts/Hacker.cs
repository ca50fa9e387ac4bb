/*
 * Destroys its own object when the mouse is pressed over its collider.
 */
using UnityEngine;

public class Hacker : MonoBehaviour
{
    void Update()
    {
       
    }
    void OnMouseDown()
    {
        Destroy(gameObject);
    }
}
