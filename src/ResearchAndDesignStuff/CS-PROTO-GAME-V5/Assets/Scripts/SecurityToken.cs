/*
 * Clicking the token's collider destroys its GameObject.
 */
using UnityEngine;

public class SecurityToken : MonoBehaviour
{
    public int points = 10;

    void OnMouseDown()
    {
        Destroy(gameObject);
    }
}
