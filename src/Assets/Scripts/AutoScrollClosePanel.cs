/*
 * Shows a parent panel with scrolling content and then hides it again on its own. TogglePanel
 * flips the parent's visibility, and opening it restarts one coroutine. That coroutine resets
 * panelToClose to its anchor, pauses a second, slides it upward for duration seconds, pauses
 * again, then hides the parent and the scroll text.
 */
using UnityEngine;
using System.Collections;

public class AutoScrollClosePanel : MonoBehaviour
{
    public GameObject panelToClose;
    public GameObject ParentPanel;
    public GameObject scrollText;
    public float scrollSpeed = 50f;
    public float duration = 5f;
    private RectTransform panelRectTransform;
    private Coroutine scrollCoroutine;

    void Start()
    {
        panelRectTransform = panelToClose.GetComponent<RectTransform>();
        scrollText.SetActive(false);
    }

    public void TogglePanel()
    {
        ParentPanel.SetActive(!ParentPanel.activeSelf);

        if (ParentPanel.activeSelf)
        {
            scrollText.SetActive(true);
            // Stopping the previous run keeps two coroutines from moving the same panel when it is
            // reopened mid-scroll.
            if (scrollCoroutine != null)
            {
                StopCoroutine(scrollCoroutine);
            }
            scrollCoroutine = StartCoroutine(ScrollAndClose());
        }
        else
        {
            scrollText.SetActive(false);
        }
    }

    private IEnumerator ScrollAndClose()
    {
        panelRectTransform.anchoredPosition = Vector2.zero;

        yield return new WaitForSeconds(1f);

        float elapsedTime = 0f;
        // With the default speed of 50 and duration of 5, the panel rises about 250 units before
        // closing.
        while (elapsedTime < duration)
        {
            panelRectTransform.anchoredPosition += Vector2.up * scrollSpeed * Time.deltaTime;
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        ParentPanel.SetActive(false);
        scrollText.SetActive(false);
        scrollCoroutine = null;
    }
}
