// Stand-in for Unity's engine (UnityEngine): time, keyboard and mouse input fed by the host, the cursor, the screen
// and the immediate-mode GUI, with only the members that the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine
{
	//------------------------------------------------------------
	public enum KeyCode
	{
		W, A, S, D, R, Space, LeftShift,
	}

	//------------------------------------------------------------
	public enum CursorLockMode
	{
		None,
		Locked,
	}

	//------------------------------------------------------------
	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 and settable in this stub, unlike Unity, where deltaTime is read-only and
		/// measured each frame.
		/// </summary>
		public static float deltaTime = 1.0f / 60.0f;
	}

	//------------------------------------------------------------
	public static class Cursor
	{
		public static CursorLockMode lockState = CursorLockMode.None;
		public static bool visible = true;
	}

	//------------------------------------------------------------
	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 in this stub, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	//------------------------------------------------------------
	// The host fills the held keys and buttons, the mouse movement, the pointer (GUI coordinates) and the typed text
	public static class Input
	{
		public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static HashSet<int> Buttons = new HashSet<int>();
		public static Vector2 MouseDelta;
		public static Vector2 Pointer;
		public static string Typed = string.Empty;

		static HashSet<KeyCode> mLastKeys = new HashSet<KeyCode>();
		static HashSet<int> mLastButtons = new HashSet<int>();

		//------------------------------------------------------------
		public static bool GetKey(KeyCode key) { return Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Keys.Contains(key) && !mLastKeys.Contains(key); }
		public static bool GetMouseButton(int button) { return Buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return Buttons.Contains(button) && !mLastButtons.Contains(button); }

		//------------------------------------------------------------
		public static float GetAxis(string axisName)
		{
			// Any name but the two mouse axes gives 0 here, unlike Unity, which reads each
			// configured axis and reports an error for one that is not set up.
			return axisName == "Mouse X" ? MouseDelta.x : axisName == "Mouse Y" ? MouseDelta.y : 0.0f;
		}

		//------------------------------------------------------------
		internal static void endFrame()
		{
			mLastKeys = new HashSet<KeyCode>(Keys);
			mLastButtons = new HashSet<int>(Buttons);
			Typed = string.Empty;
		}

		//------------------------------------------------------------
		internal static void reset()
		{
			Keys.Clear();
			Buttons.Clear();
			MouseDelta = Vector2.zero;
			Pointer = Vector2.zero;
			endFrame();
		}
	}

	//------------------------------------------------------------
	// Immediate-mode controls answering the pointer, the left button and the typed text; Drawn keeps this frame's controls
	public static class GUI
	{
		public static List<(string Kind, string Text, Rect Rect)> Drawn = new List<(string Kind, string Text, Rect Rect)>();
		internal static int mKeyboardControl = -1;

		//------------------------------------------------------------
		internal static void beginFrame()
		{
			Drawn.Clear();
		}

		//------------------------------------------------------------
		static bool pressed(Rect position)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(Input.Pointer);
		}

		//------------------------------------------------------------
		public static bool Button(Rect position, string text)
		{
			Drawn.Add(("Button", text, position));
			return pressed(position);
		}

		//------------------------------------------------------------
		public static void Label(Rect position, string text)
		{
			// Draws nothing: the label is only recorded in Drawn, unlike Unity, which renders it.
			Drawn.Add(("Label", text, position));
		}

		//------------------------------------------------------------
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if(Input.GetMouseButton(0) && position.Contains(Input.Pointer))
			{
				value = Mathf.Lerp(leftValue, rightValue, (Input.Pointer.x - position.x) / position.width);
			}
			Drawn.Add(("Slider", value.ToString("F2"), position));
			return value;
		}

		//------------------------------------------------------------
		public static string TextField(Rect position, string text)
		{
			int id = Drawn.Count;
			if(Input.GetMouseButtonDown(0)) mKeyboardControl = position.Contains(Input.Pointer) ? id : mKeyboardControl == id ? -1 : mKeyboardControl;
			if(mKeyboardControl == id)
			{
				foreach(char c in Input.Typed)
				{
					if(c != '\b') text += c;
					else if(text.Length > 0) text = text.Substring(0, text.Length - 1);
				}
			}
			Drawn.Add(("TextField", text, position));
			return text;
		}
	}
}
