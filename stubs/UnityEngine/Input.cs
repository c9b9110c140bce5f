// Stand-in for the engine: input (keys, buttons, axes, mouse, touches) as the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keys, with the engine's numbers.</summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
		LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334,
		JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339
	}

	/// <summary>The phase of a touch.</summary>
	public enum TouchPhase
	{
		Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4
	}

	/// <summary>A finger on the screen.</summary>
	public struct Touch
	{
		/// <summary>The finger's id.</summary>
		public int fingerId { get; set; }

		/// <summary>The position in pixels.</summary>
		public Vector2 position { get; set; }

		/// <summary>The phase.</summary>
		public TouchPhase phase { get; set; }
	}

	/// <summary>The input of the current frame; nothing is pressed unless the host sets it.</summary>
	public static class Input
	{
		private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		private static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

		private static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();

		private static HashSet<string> buttons = new HashSet<string>();

		private static HashSet<string> frameButtons = new HashSet<string>();

		private static HashSet<string> lastButtons = new HashSet<string>();

		private static Dictionary<string, float> axes = new Dictionary<string, float>();

		private static Touch[] touchList = new Touch[0];

		/// <summary>The mouse position in pixels.</summary>
		public static Vector3 mousePosition { get; set; }

		internal static void SetKey(KeyCode key, bool down)
		{
			if(down)
			{
				keys.Add(key);
			}
			else
			{
				keys.Remove(key);
			}
		}

		internal static void SetButton(string name, bool down)
		{
			if(down)
			{
				buttons.Add(name);
			}
			else
			{
				buttons.Remove(name);
			}
		}

		internal static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		internal static void NextFrame()
		{
			lastKeys = frameKeys;
			frameKeys = new HashSet<KeyCode>(keys);
			lastButtons = frameButtons;
			frameButtons = new HashSet<string>(buttons);
		}

		internal static void Reset()
		{
			keys.Clear();
			frameKeys.Clear();
			lastKeys.Clear();
			buttons.Clear();
			frameButtons.Clear();
			lastButtons.Clear();
			axes.Clear();
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
		}

		/// <summary>Sets all axes to 0 and releases all keys and buttons for this frame.</summary>
		public static void ResetInputAxes()
		{
			axes.Clear();
			frameKeys.Clear();
			frameButtons.Clear();
		}

		/// <summary>True while the key is held.</summary>
		public static bool GetKey(KeyCode key) { return frameKeys.Contains(key); }

		/// <summary>True in the frame the key was pressed.</summary>
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) && !lastKeys.Contains(key); }

		/// <summary>True in the frame the key was released.</summary>
		public static bool GetKeyUp(KeyCode key) { return !frameKeys.Contains(key) && lastKeys.Contains(key); }

		/// <summary>True while the named button is held.</summary>
		public static bool GetButton(string name) { return frameButtons.Contains(name); }

		/// <summary>True in the frame the named button was pressed.</summary>
		public static bool GetButtonDown(string name) { return frameButtons.Contains(name) && !lastButtons.Contains(name); }

		/// <summary>True in the frame the named button was released.</summary>
		public static bool GetButtonUp(string name) { return !frameButtons.Contains(name) && lastButtons.Contains(name); }

		/// <summary>The value of the named axis (-1..1).</summary>
		public static float GetAxis(string name)
		{
			float value;
			return axes.TryGetValue(name, out value) ? value : 0;
		}

		/// <summary>True while the mouse button (0 left, 1 right, 2 middle) is held.</summary>
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		/// <summary>True in the frame the mouse button was pressed.</summary>
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		/// <summary>True in the frame the mouse button was released.</summary>
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>The touches of this frame.</summary>
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		/// <summary>The touch at the index.</summary>
		public static Touch GetTouch(int index) { return touchList[index]; }
	}
}
