/*
 * Holds one Inspector-assigned reference to a door panel object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorInteraction : MonoBehaviour
{
    public GameObject doorPanel;
}
