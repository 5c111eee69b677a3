using System;
using UnityEngine;

/// <summary>
/// A textured quad centred on the node's position; its size is in Bacon pixels and by default
/// the texture's own.
/// </summary>
[System.Serializable]
public class BaconTexture : BaconPlain {
	public Material material;
	// The window of the texture shown, from its top left, in texture pixels.
	protected int texture_x;
	protected int texture_y;

	public static BaconTexture Create(BaconPlain parent, string texname) {
		return Create(parent, texname, typeof(BaconTexture));
	}

	public static BaconTexture Create(BaconPlain parent, string texname, Type type) {
		BaconTexture node = (BaconTexture)create_node(parent, "BaconTexture", type);
		if (texname != null) {
			node.SetTexture(texname);
		}
		return node;
	}

	public void Awake() {
		material = new Material(Shader.Find("Unlit/Transparent"));
		gameObject.AddComponent<MeshRenderer>().material = material;
	}

	public override Color color {
		get { return material.color; }
		set { material.color = value; }
	}

	public int textureOffsetX {
		get { return texture_x; }
		set { texture_x = value; apply_uv(); }
	}

	public void SetTexture(string texname) {
		Texture texture = (Texture)Resources.Load(texname, typeof(Texture));
		material.mainTexture = texture;
		SetSize(texture.width, texture.height);
	}

	public void SetSizeAndTextureUV(int u, int v, int w, int h) {
		texture_x = u;
		texture_y = v;
		SetSize(w, h);
		apply_uv();
	}

	protected void apply_uv() {
		Texture texture = material.mainTexture;
		if (texture) {
			material.mainTextureScale = new Vector2(width / (float)texture.width, height / (float)texture.height);
			material.mainTextureOffset = new Vector2(texture_x / (float)texture.width, 1 - (texture_y + height) / (float)texture.height);
		}
	}
}
