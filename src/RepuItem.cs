/*
 * Draws a reputation bar for one group, with its tier label and a color that goes from orange to
 * green as the bar fills.
 */
using UnityEngine;

public class RepuItem : MonoBehaviour {
	
	public UILabel labelName;
	
	public UILabel labelNum;
	
	public UISprite spriteProgress;
	
	
	
	private float lerp;
	
	/// <summary>
	/// The bar is split into five steps of 498 / 5 = 99 pixels, and 5 * 99 = 495, so the full 498
	/// appears only at 20000 or more.
	/// </summary>
	private int len = 498;
	
	private int h = 28;
	
	private int stepLen;
	
	private int w;
	
	private Color colorStart = new Color(1f, 0.43f, 0f);
	
	private Color colorEnd = new Color(0.3f, 0.71f, 0.31f);

	public void Set(int id) {
		int value = AppManager.Instance.StoreManager.gameData.RepuNum[id];
		stepLen = len / 5;
		labelName.text = GlobeData.GroupName[id];
		if (value < 0) {
			// Values below -500 get a fixed 8-pixel stub; from -500 to -1 the bar fills the first
			// step.
			if (value < -500) {
				w = 8;
				
				labelNum.text = "Hatred " + value + "/0";
				spriteProgress.SetDimensions(w, h);
			} else {
				w = (int)((float)(value + 500) * stepLen / 500);
				labelNum.text = "Hatred " + value + "/0";
				spriteProgress.SetDimensions(w, h);
				
			}
		} else if (value < 500) {
			// Each tier maps its range onto one step and adds the steps below it; for example,
			// 3000 gives 2000 * 99 / 4000 = 49, plus 297, which is 346.
			w = (int)((float)(value) * stepLen / 500) + stepLen * 1;
			labelNum.text = "Normal " + value + "/5000";
			spriteProgress.SetDimensions(w, h);
		} else if (value < 1000) {
			w = (int)((float)(value - 500) * stepLen / 500) + stepLen * 2;
			labelNum.text = "Frendly " + value + "/5000";
			spriteProgress.SetDimensions(w, h);
		} else if (value < 5000) {
			w = (int)((float)(value - 1000) * stepLen / 4000) + stepLen * 3;
			labelNum.text = "Repect " + value + "/5000";
			spriteProgress.SetDimensions(w, h);
		} else if (value < 20000) {
			w = (int)((float)(value - 5000) * stepLen / 15000) + stepLen * 4;
			labelNum.text = "Worship " + value + "/20000";
			spriteProgress.SetDimensions(w, h);
		} else {
			w = len;
			labelNum.text = "Worship 20000+";
			spriteProgress.SetDimensions(w, h);
		}
		
		
		// The color follows the fill fraction: 346 / 498 is about 0.69 of the way to green.
		lerp = w * 1f / len;
		spriteProgress.color = Color.Lerp(colorStart, colorEnd, lerp);
	}
	
}
