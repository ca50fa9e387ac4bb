/*
 * Flips a given panel between active and inactive, and ignores a null panel.
 */
using UnityEngine;

public class PanelToggle : MonoBehaviour
{
    public void TogglePanel(GameObject panel)
    {
        if (panel != null)
        {
            panel.SetActive(!panel.activeSelf);
        }
    }
}
