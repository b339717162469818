// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI. Nothing is drawn: what OnGUI drew in the
// last frame is kept (text and Rect, from the top left), so a button can be found and clicked.
// Plain code, not Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle { }

	public static class GUI
	{
		public sealed class Drawn
		{
			public Rect rect;
			public string text;
			public bool button;
			public override string ToString() { return (button ? "[" + text + "]" : text) + " " + rect; }
		}

		/// <summary>What OnGUI drew in the last frame, in order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		static readonly List<Drawn> drawing = new List<Drawn>();
		static bool clickTaken;
		public static Color backgroundColor = Color.white, contentColor = Color.white;

		internal static void BeginFrame()
		{
			drawing.Clear();
			clickTaken = false;
			GUILayout.cursor = new Vector2(0, 0);
		}
		internal static void EndFrame()
		{
			drawn.Clear();
			drawn.AddRange(drawing);
		}

		public static void Label(Rect position, string text) { drawing.Add(new Drawn { rect = position, text = text }); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		/// <summary>True in the frame whose click falls in the Rect.</summary>
		public static bool Button(Rect position, string text)
		{
			drawing.Add(new Drawn { rect = position, text = text, button = true });
			if (clickTaken || !Input.ClickedNow || !position.Contains(Input.clickPoint)) return false;
			clickTaken = true;
			return true;
		}
	}

	/// <summary>Laid out top-down from the top left; a horizontal group runs left to right.</summary>
	public static class GUILayout
	{
		internal static Vector2 cursor;
		static bool horizontal;
		static float rowHeight;

		static Rect Next(string text, float height)
		{
			float width = 8;
			foreach (string line in text.Split('\n')) width = System.Math.Max(width, line.Length * 7 + 8);
			height *= text.Split('\n').Length;
			Rect r = new Rect(cursor.x, cursor.y, width, height);
			if (horizontal) { cursor.x += width + 4; rowHeight = System.Math.Max(rowHeight, height); }
			else cursor.y += height + 4;
			return r;
		}

		public static void Label(string text) { GUI.Label(Next(text, 18), text); }
		public static bool Button(string text) { return GUI.Button(Next(text, 22), text); }
		public static void BeginHorizontal() { horizontal = true; rowHeight = 0; }
		public static void EndHorizontal()
		{
			horizontal = false;
			cursor = new Vector2(0, cursor.y + rowHeight + 4);
		}
	}
}
