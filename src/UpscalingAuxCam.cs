/*
 * Replaces this camera's output with m_RenderTex when one is assigned; otherwise the rendered
 * image passes through unchanged.
 */
using UnityEngine;

public class UpscalingAuxCam : MonoBehaviour 
{
	/* レンダーテクスチャ */
	public RenderTexture	m_RenderTex = null;


	/* OnRenderImage*/
	void OnRenderImage( RenderTexture src, RenderTexture dst )
	{
		/* ターゲットに描画しているか判定 */
		if( m_RenderTex )
		{
			/* レンダーテクスチャをコピー */
			Graphics.Blit( m_RenderTex, dst );
		}
		else
		{
			Graphics.Blit( src, dst );
		}
	}
}
