/*
 * Scroll view that only starts or continues a drag when the pointer is over the view itself or its
 * content object, so drags begun on child elements do not scroll it.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

sealed public class CustomScrollView : ScrollRect
{
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.pointerEnter == gameObject || eventData.pointerEnter == content.gameObject)
            base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (eventData.pointerEnter == gameObject || eventData.pointerEnter == content.gameObject)
            base.OnDrag(eventData);
    }
}
