// Stands in for NGUI's UISprite: keeps its fill amount (and the widget's settings), and draws nothing.
public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}
