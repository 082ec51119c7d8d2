// Stand-in for Unity's runtime services: time, input set by the host, log, player prefs in memory, screen and immediate-mode GUI recorded per pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.deltaTime; }
		}

		public static float fixedDeltaTime
		{
			// The same value as deltaTime here, while Unity uses its own fixed step, 0.02 seconds
			// by default.
			get { return Engine.deltaTime; }
		}

		public static float time
		{
			get { return (float)Engine.time; }
		}
	}

	public enum KeyCode
	{
		O = 111
	}

	public static class Input
	{
		private static bool held, wasHeld;
		private static KeyCode? key;

		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !held && wasHeld;
		}

		public static bool GetKeyDown(KeyCode keyCode)
		{
			return key == keyCode;
		}

		// Host: the left button's state from this frame on, and a key down for the next frame.
		public static void SetMouseButton(bool down)
		{
			held = down;
		}

		public static void PressKey(KeyCode keyCode)
		{
			key = keyCode;
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			key = null;
		}

		internal static void Reset()
		{
			held = wasHeld = false;
			key = null;
			mousePosition = new Vector3();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		/// <summary>
		/// Does nothing, because these prefs live only in memory, while Unity writes them to disk.
		/// </summary>
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Screen
	{
		public static int width
		{
			// Fixed at 800 by 600 here, unlike Unity, which reports the real window size.
			get { return 800; }
		}

		public static int height
		{
			get { return 600; }
		}

		public static bool lockCursor { get; set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return min + (int)(random.NextDouble() * (max - min));
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		// What the last OnGUI pass drew, one line each: "label TEXT", "texture NAME", "button CAPTION".
		public static List<string> shown = new List<string>();
		private static List<string> pass = new List<string>();
		private static string click;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			pass.Add("label " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			pass.Add("texture " + (image == null ? "" : image.name));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			pass.Add("button " + text);
			if(click != text)
			{
				return false;
			}
			click = null;
			return true;
		}

		// Host: the button with this caption is clicked in the next pass.
		public static void Click(string caption)
		{
			click = caption;
		}

		internal static void BeginPass()
		{
			pass = new List<string>();
		}

		internal static void EndPass()
		{
			shown = pass;
			click = null;
		}
	}
}
