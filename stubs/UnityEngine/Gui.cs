// Stand-in for the game engine's immediate-mode GUI. Nothing is rendered: each frame's controls
// are recorded (kind, text or texture name, rect) for the host to print. The first button drawn
// under the mouse when it is pressed takes the press, as the engine hands the event to the first
// control that uses it; it answers true in the frame where the mouse is released inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GuiControl
	{
		public string kind;
		public string text;
		public Rect rect;

		public override string ToString()
		{
			return kind + " \"" + text + "\" " + rect;
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public RectOffset padding = new RectOffset(0, 0, 0, 0);
		public RectOffset margin = new RectOffset(0, 0, 0, 0);
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Here the angle is only added up and the pivot replaced; Unity multiplies GUI.matrix by a
		/// rotation about the pivot, so earlier pivots stay in effect.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 m = GUI.matrix;
			m.rotation += angle;
			m.pivot = pivotPoint;
			GUI.matrix = m;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		public static GUISkin skin = new GUISkin();
		static List<GuiControl> drawing = new List<GuiControl>();
		static bool clickUsed;
		static string hot;

		public static List<GuiControl> lastFrame = new List<GuiControl>();

		internal static void BeginFrame()
		{
			lastFrame = drawing = new List<GuiControl>();
			clickUsed = false;
			if (Input.GetMouseButtonDown(0))
				hot = null;
			color = Color.white;
			matrix = new Matrix4x4();
		}

		static void Record(string kind, string text, Rect rect)
		{
			drawing.Add(new GuiControl { kind = kind, text = text, rect = rect });
		}

		static string Name(Texture t)
		{
			return t == null ? "(none)" : t.name;
		}

		static bool Clicked(Rect rect, string text)
		{
			Vector3 m = Input.mousePosition;
			if (clickUsed || !rect.Contains(new Vector2(m.x, Screen.height - m.y)))
				return false;
			if (Input.GetMouseButtonDown(0))
			{
				clickUsed = true;
				hot = text;
				return false;
			}
			if (!Input.GetMouseButtonUp(0) || hot != text)
				return false;
			clickUsed = true;
			hot = null;
			return true;
		}

		public static bool Button(Rect position, string text)
		{
			Record("Button", text, position);
			return Clicked(position, text);
		}

		/// <summary>
		/// The style is ignored here and in the other style overloads; Unity draws the control with
		/// it.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, text);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Record("Button", Name(image), position);
			return Clicked(position, Name(image));
		}

		public static void Label(Rect position, string text)
		{
			Record("Label", text, position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void Box(Rect position, string text)
		{
			Record("Box", text, position);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Box(position, text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", Name(image), position);
		}
	}
}
