/*
 * Stretches a UI object horizontally in Awake by the ratio of the screen's long side, scaled to a
 * 480-by-800 layout, to its short side. The chosen AdjustType picks which component gets widened,
 * and the local x position is scaled in every case.
 */
using UnityEngine;




// add UIPanel, UISprite, UIGrid on Inspector

public class AdjustPositionX : MonoBehaviour {
	
	private UISprite uiSprite;
	private UIPanel uiPanel;
	private UIGrid uiGrid;
	public AdjustType ad = AdjustType.adjustScale;
	
	private float scaleX;
	public void Awake() {
		uiSprite = GetComponent<UISprite>();
		uiPanel = GetComponent<UIPanel>();
		uiGrid = GetComponent<UIGrid>();
		// The long side times 0.6 over the short side, so 1280x720 in either orientation gives
		// 768/720 ≈ 1.067, and a 5:3 screen gives exactly 1.
		if (Screen.height > Screen.width) {
			scaleX = (Screen.height * 480f / 800f) / Screen.width;
		} else {
			scaleX = (Screen.width * 480f / 800f) / Screen.height;
		}
       
        if (ad == AdjustType.adjustScale) {
			transform.localScale = new Vector3(scaleX, 1, 1);
		} else if (ad == AdjustType.adjustSprite) {
			uiSprite.SetDimensions((int) (uiSprite.width * scaleX), uiSprite.height);
		} else if (ad == AdjustType.adjustPanel) {
			uiPanel.SetRect(0, 0, uiPanel.GetViewSize().x * scaleX, uiPanel.GetViewSize().y);
		} else if (ad == AdjustType.adjustGird) {
			uiGrid.cellHeight = uiGrid.cellHeight * scaleX;
		} else if (ad == AdjustType.adjustTweenPosition) {
			Vector3 from = GetComponent<TweenPosition>().from;
			GetComponent<TweenPosition>().from = new Vector3(from.x * scaleX, from.y, from.z);
			Vector3 to = GetComponent<TweenPosition>().to;
			GetComponent<TweenPosition>().to = new Vector3(to.x * scaleX, to.y, to.z);
		} else if (ad == AdjustType.adjustGuiTexture) {
			// This case ignores scaleX and sets the texture inset to the full screen size.
			GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}
		transform.localPosition = new Vector3(transform.localPosition.x * scaleX, transform.localPosition.y, transform.localPosition.z);
	}
	
}
