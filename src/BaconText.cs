/*
 * A Bacon node whose text is drawn by a TextMesh that Awake adds as the component is created, so
 * Create can set the text straight after making the node. Its text, size, anchor and colour all
 * read and write that mesh.
 */
using System;
using UnityEngine;

/// <summary>
/// A text node: a TextMesh drawn at the node's position.
/// </summary>
[System.Serializable]
public class BaconText : BaconPlain {
	public TextMesh textMesh;

	public static BaconText Create(string text) {
		return Create(root(), text);
	}

	public static BaconText Create(BaconPlain parent, string text) {
		BaconText node = (BaconText)create_node(parent, "BaconText", typeof(BaconText));
		node.text = text;
		return node;
	}

	public void Awake() {
		textMesh = gameObject.AddComponent<TextMesh>();
	}

	public string text {
		get { return textMesh.text; }
		set { textMesh.text = value; }
	}

	public int fontSize {
		get { return textMesh.fontSize; }
		set { textMesh.fontSize = value; }
	}

	public TextAnchor anchor {
		get { return textMesh.anchor; }
		set { textMesh.anchor = value; }
	}

	/// <summary>
	/// Colour goes to the mesh instead of the node colour field the base class keeps.
	/// </summary>
	public override Color color {
		get { return textMesh.color; }
		set { textMesh.color = value; }
	}
}
