// Stand-in for the Unity engine's rendering: renderers, LineRenderer, GUITexture, materials, shaders and
// textures keep what is set on them and draw nothing; Graphics, Gizmos and StaticBatchingUtility do nothing;
// SystemInfo tells of a machine with no graphics device.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = new Vector3[2];

		public void SetVertexCount(int count) { Array.Resize(ref m_Positions, count); }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			m_Positions[index] = position;
		}
	}

	public sealed class GUITexture : Behaviour
	{
		[SerializeField] Rect m_PixelInset;

		public Rect pixelInset { get { return m_PixelInset; } set { m_PixelInset = value; } }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Vector2 mainTextureOffset { get; set; }
	}

	public sealed class Shader : Object
	{
		// No shader compiles without a graphics device.
		public bool isSupported { get { return false; } }

		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class RenderTexture : Texture { }

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot) { }
	}

	// The start or a test may set what a device would report.
	public static class SystemInfo
	{
		public static int systemMemorySize { get; set; } = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static int graphicsMemorySize { get; set; }
		public static bool supportsImageEffects { get; set; }
	}
}
