/*
 * Shows or hides an info panel for a food item, found under the object's own Canvas/InfoButton
 * child. It is driven by the infoOn flag and by the pause, checking and help flags read each frame
 * from the scene's UIController. Start finds the button and panel and adds a
 * ScrollContentClickHandler to the panel content. Update copies infoOn onto the panel and hides
 * the button while any of those overlays is up. ToggleInfo flips infoOn and calls UI.Pause.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour
{
    private GameObject infoButton;
    private ScrollRect scrollView;

    public bool infoOn;

    private UIController UI;

    void Start()
    {
        UI = FindObjectOfType<UIController>();

        infoButton = gameObject.transform.Find("Canvas/InfoButton").gameObject;
        if (infoButton != null)
        {
            // Start makes the panel active so its content can be reached; from the first Update
            // on, the panel's state follows infoOn, which starts false.
            scrollView = infoButton.transform.Find("Info").GetComponent<ScrollRect>();
            if (scrollView != null)
            {
                scrollView.gameObject.SetActive(true);
                RectTransform scrollViewContent = scrollView.content;
                if (scrollViewContent != null)
                {
                    scrollViewContent.gameObject.AddComponent<ScrollContentClickHandler>();
                }
            }
        }
    }

    void Update()
    {
        // This runs before the flag checks below, so a change to infoOn made later in this frame
        // shows on the panel only in the next frame.
        scrollView.gameObject.SetActive(infoOn);

        if (UI.pauseButtonPressed || UI.checking || UI.showHelp)
        {
            infoButton.SetActive(false);
            infoButton.GetComponent<Button>().enabled = false;
        }

        if (UI.checking && UI.showHelp)
        {
            infoOn = false;
        }

        else if (!UI.pauseButtonPressed && !UI.checking && !UI.showHelp)
        {
            infoButton.SetActive(true);
            infoButton.GetComponent<Button>().enabled = true;
        }

        // The panel stays open only while UI.checking or UI.pauseOn holds; in any other case
        // infoOn is cleared here.
        if (infoOn && !UI.checking && !UI.pauseOn)
        {
            infoOn = false;
        }
    }

    public void ToggleInfo()
    {
        GameObject clickedComponent = EventSystem.current.currentSelectedGameObject;

        // When the selection is on either scrollbar, the method returns early, so dragging a
        // scrollbar neither toggles the panel nor calls UI.Pause.
        if (clickedComponent == scrollView.verticalScrollbar.gameObject || clickedComponent == scrollView.horizontalScrollbar.gameObject)
        {
            return;
        }
        infoOn = !infoOn;

        UI.Pause();
        
        // Clearing pauseButtonPressed after UI.Pause during a game keeps Update from hiding the
        // info button on the next frame.
        if (UI.gameOn && UI.pauseButtonPressed)
        {
            UI.pauseButtonPressed = false;
        }
    }
}


public class ScrollContentClickHandler : MonoBehaviour, IPointerDownHandler
{
    public ScrollRect scrollView;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Marks the pointer-down event on the scroll content as used.
        eventData.Use();
    }
}
