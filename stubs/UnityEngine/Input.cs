// Stand-in for Unity's engine (UnityEngine): input. Keys, buttons, touches and clicks are given by the
// example or a test (Press, Hold, Release, Tap, Click) and take effect from the next frame.
// Plain code, not Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		class Key { public int down, up = int.MaxValue; }
		static readonly Dictionary<string, Key> keys = new Dictionary<string, Key>(StringComparer.OrdinalIgnoreCase);
		static readonly List<KeyValuePair<int, Vector2>> taps = new List<KeyValuePair<int, Vector2>>();
		static int clickFrame = -1;
		/// <summary>The click's point from the top left, as GUI measures it.</summary>
		internal static Vector2 clickPoint;

		static int Next { get { return Time.frameCount + 1; } }

		/// <summary>Down in the next frame, up in the one after.</summary>
		public static void Press(string name) { keys[name] = new Key { down = Next, up = Next + 1 }; }
		/// <summary>Down from the next frame until Release.</summary>
		public static void Hold(string name) { keys[name] = new Key { down = Next }; }
		public static void Release(string name) { Key k; if (keys.TryGetValue(name, out k) && k.up > Next) k.up = Next; }

		/// <summary>A touch at a point from the top left (as GUI measures): Began in the next frame, Ended in the one after.</summary>
		public static void Tap(float x, float y)
		{
			mousePosition = new Vector2(x, Screen.height - y);
			taps.Add(new KeyValuePair<int, Vector2>(Next, mousePosition));
		}
		/// <summary>A mouse click at a point from the top left: GUI buttons there answer true in the next frame.</summary>
		public static void Click(float x, float y)
		{
			mousePosition = new Vector2(x, Screen.height - y);
			clickFrame = Next;
			clickPoint = new Vector2(x, y);
		}

		internal static bool ClickedNow { get { return clickFrame == Time.frameCount; } }

		internal static void Reset()
		{
			keys.Clear();
			taps.Clear();
			clickFrame = -1;
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(string name) { Key k; return keys.TryGetValue(name, out k) && k.down <= Time.frameCount && Time.frameCount < k.up; }
		public static bool GetKeyDown(string name) { Key k; return keys.TryGetValue(name, out k) && k.down == Time.frameCount; }
		public static bool GetKeyUp(string name) { Key k; return keys.TryGetValue(name, out k) && k.up == Time.frameCount; }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString()); }
		public static bool GetButtonDown(string name) { return GetKeyDown(name); }

		/// <summary>Pixels from the bottom left: where the last click or touch was.</summary>
		public static Vector3 mousePosition { get; private set; }

		public static Touch[] touches
		{
			get
			{
				taps.RemoveAll(t => t.Key + 1 < Time.frameCount);
				return taps.Where(t => t.Key <= Time.frameCount).Select(t => new Touch
				{
					position = t.Value, phase = t.Key == Time.frameCount ? TouchPhase.Began : TouchPhase.Ended
				}).ToArray();
			}
		}
	}
}
