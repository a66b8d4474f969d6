// Stand-in for Unity's Renderer, SpriteRenderer and Material (UnityEngine): what is drawn, kept as state; nothing is
// rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_material;

		/// <summary>This renderer's own material (created on first use, as Unity instantiates one).</summary>
		public Material material
		{
			get { return m_material ?? (m_material = new Material { name = name + " (Instance)" }); }
			set { m_material = value; }
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Texture mainTexture { get; set; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
	}
}
