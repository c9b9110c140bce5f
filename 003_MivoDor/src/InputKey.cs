using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An input key of the project: a key, mouse button or button/axis of the engine's input manager.
	/// The input is checked once each frame; a blocked key gives no input.
	/// </summary>
	public class InputKey : BaseIndexData
	{
		/// <summary>
		/// The name of the input key.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the input key.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this input key.", "",
			expandWidth = true)]
		public string name = "";

		/// <summary>
		/// Where the input comes from.
		/// </summary>
		[ORKEditorHelp("Input Origin", "Select where the input comes from:\n" +
			"- None: No input.\n" +
			"- Unity Input Manager: A button/axis of the input manager.\n" +
			"- Key Code: A key (and an optional negative key for the axis).\n" +
			"- Mouse: A mouse button.", "")]
		public InputKeyType inputOrigin = InputKeyType.KeyCode;

		/// <summary>
		/// The name of the input manager's button/axis.
		/// </summary>
		[ORKEditorHelp("Button/Axis Name", "The name of the button/axis of the input manager.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("inputOrigin", InputKeyType.UnityInputManager, endCheckGroup = true)]
		public string inputName = "";

		/// <summary>
		/// The key (positive axis).
		/// </summary>
		[ORKEditorHelp("Key", "The key that is used (positive axis).", "")]
		[ORKEditorLayout("inputOrigin", InputKeyType.KeyCode)]
		public KeyCode keyCode = KeyCode.None;

		/// <summary>
		/// The key of the negative axis.
		/// </summary>
		[ORKEditorHelp("Negative Key", "The key of the negative axis (None for no negative axis).", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public KeyCode negativeKeyCode = KeyCode.None;

		/// <summary>
		/// The mouse button.
		/// </summary>
		[ORKEditorHelp("Mouse Button", "The mouse button that is used (0 = left, 1 = right, 2 = middle).", "")]
		[ORKEditorLayout("inputOrigin", InputKeyType.Mouse, endCheckGroup = true)]
		[ORKEditorLimit(0, false)]
		public int mouseButton = 0;

		/// <summary>
		/// When the input counts.
		/// </summary>
		[ORKEditorHelp("Input Handling", "Select when the input counts:\n" +
			"- Down: When the key is pressed down.\n" +
			"- Hold: While the key is held.\n" +
			"- Up: When the key is released.\n" +
			"- Any: Down, hold or up.", "")]
		public InputHandling handling = InputHandling.Down;


		// in-game
		private bool blocked = false;

		private bool received = false;

		private float axis = 0;

		private float hudAxis = 0;


		/// <summary>
		/// Creates an input key.
		/// </summary>
		public InputKey()
		{
		}

		/// <summary>
		/// Creates an input key with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public InputKey(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets or sets if the key is blocked (gives no input).
		/// </summary>
		public bool Blocked
		{
			get { return this.blocked; }
			set { this.blocked = value; }
		}

		/// <summary>
		/// Gets or sets if the key's input was received this frame (set to false to use up the input).
		/// </summary>
		public bool Received
		{
			get { return this.received; }
			set { this.received = value; }
		}

		/// <summary>
		/// Gets or sets the axis value a control HUD gives this frame.
		/// </summary>
		public float HUDAxis
		{
			get { return this.hudAxis; }
			set { this.hudAxis = value; }
		}

		/// <summary>
		/// Checks if the key's input was received this frame (and the key isn't blocked).
		/// </summary>
		public bool GetButton()
		{
			return !this.blocked && this.received;
		}

		/// <summary>
		/// Gets the axis value of the key this frame (0 if blocked).
		/// </summary>
		public float GetAxis()
		{
			return this.blocked ? 0 : Mathf.Clamp(this.axis + this.hudAxis, -1, 1);
		}

		/// <summary>
		/// Checks the input of this frame.
		/// </summary>
		public void Tick()
		{
			this.received = false;
			this.axis = 0;
			if(InputKeyType.KeyCode == this.inputOrigin)
			{
				this.received = this.Check(Input.GetKeyDown(this.keyCode), Input.GetKey(this.keyCode),
					Input.GetKeyUp(this.keyCode));
				this.axis = (Input.GetKey(this.keyCode) ? 1 : 0) - (Input.GetKey(this.negativeKeyCode) ? 1 : 0);
			}
			else if(InputKeyType.UnityInputManager == this.inputOrigin && this.inputName != "")
			{
				this.received = this.Check(Input.GetButtonDown(this.inputName), Input.GetButton(this.inputName),
					Input.GetButtonUp(this.inputName));
				this.axis = Input.GetAxis(this.inputName);
			}
			else if(InputKeyType.Mouse == this.inputOrigin)
			{
				this.received = this.Check(Input.GetMouseButtonDown(this.mouseButton),
					Input.GetMouseButton(this.mouseButton), Input.GetMouseButtonUp(this.mouseButton));
				this.axis = Input.GetMouseButton(this.mouseButton) ? 1 : 0;
			}
			if(this.hudAxis != 0 && InputHandling.Hold == this.handling)
			{
				this.received = true;
			}
		}

		private bool Check(bool down, bool hold, bool up)
		{
			return (InputHandling.Down == this.handling && down) ||
				(InputHandling.Hold == this.handling && hold) ||
				(InputHandling.Up == this.handling && up) ||
				(InputHandling.Any == this.handling && (down || hold || up));
		}

		/// <summary>
		/// Resets the input of this frame.
		/// </summary>
		public void ResetInput()
		{
			this.received = false;
			this.axis = 0;
		}

		/// <summary>
		/// Resets the axis value given by a control HUD.
		/// </summary>
		public void ResetAxisHUD()
		{
			this.hudAxis = 0;
		}
	}
}
