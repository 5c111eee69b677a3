// Stands in for the Unity engine's Renderer, MeshRenderer, Material, Shader, Texture and Texture2D (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	// The screen print names the texture a mesh draws, in place of drawing it.
	public class MeshRenderer : Renderer, StandIn.IDescribe
	{
		public string Describe()
		{
			return material == null || material.mainTexture == null ? "" : "texture " + material.mainTexture.name;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; } = Vector2.zero;
		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

		public Material(Shader shader) { this.shader = shader; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; } = 1;
		public int height { get; protected set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}
}
