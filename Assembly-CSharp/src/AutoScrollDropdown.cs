/*
 * Scrolls a ScrollRect so the selected item stays visible: each selection update compares the
 * item's top and bottom edges with the visible band and, if the item lies outside it, moves the
 * scroll position to include the item plus a margin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class AutoScrollDropdown : MonoBehaviour, IUpdateSelectedHandler
{
	ScrollRect sr;
	
	/// <summary>
	/// Extra space kept past the item's edge, as a fraction of the item's height.
	/// </summary>
	private static float SCROLL_MARGIN=0.3f;
	
	public void Awake(){
	  sr = gameObject.GetComponent<ScrollRect>();
	}
	public void OnUpdateSelected(BaseEventData eventData)
	{
		float contentHeight = sr.content.rect.height;
		float maskHeight = sr.viewport.rect.height;
		
		float selectedPos = eventData.selectedObject.transform.localPosition.y;
		float topPos = selectedPos + eventData.selectedObject.GetComponent<RectTransform>().rect.height/2f;
		float botPos = selectedPos - eventData.selectedObject.GetComponent<RectTransform>().rect.height/2f;
		
		float curPosTop = (contentHeight - maskHeight) * sr.normalizedPosition.y - contentHeight; // Up positive Down negative
		float curPosBot = curPosTop + maskHeight; // Up positive Down negative
		
		float newPos;
		
		if(topPos>curPosBot) {
            newPos = topPos - maskHeight + eventData.selectedObject.GetComponent<RectTransform>().rect.height*SCROLL_MARGIN;
        } else if(botPos < curPosTop) {
            newPos = botPos - eventData.selectedObject.GetComponent<RectTransform>().rect.height*SCROLL_MARGIN;
        } else {
            return;
        }
		
		// Inverts the formula that turned the normalized position into curPosTop; e.g. content
		// 500, mask 200 and newPos -200 give 300/300 = 1.
		float newPosNorm = (newPos + contentHeight) / (contentHeight - maskHeight);
		
		// Clamping keeps the result within the scrollable range, and x is always reset to 0.
		sr.normalizedPosition = new Vector2(0, Mathf.Clamp01(newPosNorm));
	}
}
