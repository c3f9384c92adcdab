// Stand-in for the Unity engine (UnityEngine): touch and key input and the immediate-mode GUI. A
// released touch is a mouse-button release and a GUI click at the same point.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { None, Escape }

	/// <summary>Positions count from the bottom-left corner of the screen.</summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static KeyCode? key;
		internal static Vector2? click;

		internal static void Set(Touch[] frameTouches, KeyCode? frameKey)
		{
			touches = frameTouches;
			key = frameKey;
			click = null;
			if (touches.Length > 0 && touches[0].phase == TouchPhase.Ended)
				click = new Vector2(touches[0].position.x, Screen.height - touches[0].position.y);
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public class Font : Object { }
	public class GUISkin : Object { }
	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>One OnGUI pass a frame; what it draws is kept for the host to show.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static List<string> Drawn = new List<string>();

		internal static void BeginPass()
		{
			Drawn.Clear();
			color = Color.white;
		}

		/// <summary>True for a click inside the rectangle, once per click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (Input.click == null || !position.Contains(Input.click.Value))
				return false;
			Input.click = null;
			return true;
		}
		public static void Label(Rect position, string text) { Drawn.Add("label " + position + " \"" + text + "\""); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void DrawTexture(Rect position, Texture image) { Drawn.Add("texture " + position + " " + (image == null ? "none" : image.name)); }
	}
}
