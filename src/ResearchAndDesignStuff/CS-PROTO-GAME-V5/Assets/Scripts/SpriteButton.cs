/*
 * Toggles ExitPanel when a left click lands on this sprite's own collider.
 */
using UnityEngine;

public class SpriteButton : MonoBehaviour
{
    private Collider2D collider2D;
    public GameObject ExitPanel;
    void Start()
    {
        collider2D = GetComponent<Collider2D>();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-length raycast reports a collider at the clicked world point, and only that
            // first hit is compared with this object's collider.
            RaycastHit2D hit = Physics2D.Raycast(mousePosition, Vector2.zero);

            if (hit.collider == collider2D)
            {
                OnButtonPressed();
            }
        }
    }

    void OnButtonPressed()
    {
        ExitPanel.SetActive(!ExitPanel.activeSelf);
    }
}
