// Stand-in for the Unity engine (not Unity's code): the immediate-mode GUI and the on-screen
// keyboard. Nothing is drawn: each item is recorded in Host.drawing as
// "KIND X Y WIDTH HEIGHT CONTENT [alpha A] [disabled]" in screen pixels, and a queued tap is
// answered by the first enabled button that holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static Color color;
		public static bool enabled;
		static Vector2 offset;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		/// <summary>The state each OnGUI starts with.</summary>
		internal static void Reset()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
			offset = new Vector2(0, 0);
			groups.Clear();
		}

		/// <summary>Later positions are inside this rectangle until EndGroup.</summary>
		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() => offset = groups.Pop();

		public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, Quoted(text));

		public static void Box(Rect position, string text, GUIStyle style) => Record("box", position, Quoted(text));

		public static void DrawTexture(Rect position, Texture image) => Record("texture", position, image.name);

		public static bool Button(Rect position, string text) => Button(position, text, null);

		/// <summary>True in the frame a queued tap lands on it while it is enabled; the tap is then used.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect onScreen = Record("button", position, Quoted(text));
			if (!enabled || !Host.clicked || !onScreen.Contains(Host.pointer))
				return false;
			Host.clicked = false;
			return true;
		}

		static string Quoted(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

		static Rect Record(string kind, Rect position, string content)
		{
			Rect onScreen = new Rect(matrix[0] * (position.x + offset.x) + matrix[12], matrix[5] * (position.y + offset.y) + matrix[13], matrix[0] * position.width, matrix[5] * position.height);
			Host.drawing.Add(string.Join(" ", kind, Host.Number(onScreen.x), Host.Number(onScreen.y), Host.Number(onScreen.width), Host.Number(onScreen.height), content)
				+ (color.a < 1 ? " alpha " + Host.Number(color.a) : "") + (enabled ? "" : " disabled"));
			return onScreen;
		}
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset padding = new RectOffset();
		public TextAnchor alignment;
		public TextClipping clipping;
		public bool wordWrap;
		public Font font;
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
	}

	public enum TextClipping
	{
		Overflow,
	}

	/// <summary>The on-screen keyboard: the example's "type" sets its text, "done" closes it.</summary>
	public class iPhoneKeyboard
	{
		public static bool hideInput;
		public string text;
		public bool active;

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) =>
			Host.keyboard = new iPhoneKeyboard { text = text, active = true };
	}

	public enum iPhoneKeyboardType
	{
		Default,
	}
}
