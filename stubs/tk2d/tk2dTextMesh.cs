// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh), a renderer: the fields the scripts set, kept as set.
// Nothing is drawn. Not 2D Toolkit's code.
using UnityEngine;

public class tk2dTextMesh : Renderer
{
	public string text = string.Empty;
	public bool useGradient;
	public Color color = Color.white, color2 = Color.white;
	public int textureGradient;
	public Vector3 scale = Vector3.one;
	/// <summary>Would rebuild the mesh from the fields; nothing is drawn here.</summary>
	public void Commit() { }
}
