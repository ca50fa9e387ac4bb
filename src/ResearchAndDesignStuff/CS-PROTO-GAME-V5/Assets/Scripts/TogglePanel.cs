/*
 * Makes the attached UI Button flip panelToToggle between active and inactive on each click,
 * ignoring a null panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class TogglePanel : MonoBehaviour
{
    public GameObject panelToToggle;
    private Button button;

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ToggleActive);
    }
    void ToggleActive()
    {
        if (panelToToggle != null)
        {
            panelToToggle.SetActive(!panelToToggle.activeSelf);
        }
    }

}
