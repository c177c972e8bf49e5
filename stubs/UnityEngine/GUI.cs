// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine.GUI): nothing is rendered; every
// call of a frame is recorded so the host can print what is on the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		/// <summary>What OnGUI drew on the last frame, a line a call.</summary>
		public static readonly List<string> drawn = new List<string>();

		/// <summary>True on the frame the mouse is released inside the rectangle, while enabled.</summary>
		public static bool Button(Rect position, string text)
		{
			Draw("Button", position, "\"" + text + "\"" + (skin ? " skin " + skin.name : ""));
			return enabled && Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect position, string text) { Draw("Label", position, "\"" + text + "\""); }
		public static void Box(Rect position, string text) { Draw("Box", position, "\"" + text + "\""); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image ? image.name : "null"); }

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Draw("Texture", position, (image ? image.name : "null") + " coords " + texCoords);
		}

		static void Draw(string kind, Rect position, string what)
		{
			drawn.Add(kind + (enabled ? " " : " (disabled) ") + position + " " + what);
		}
	}
}
