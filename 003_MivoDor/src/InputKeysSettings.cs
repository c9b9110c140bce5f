using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The input keys of the project; their input is checked once each frame.
	/// </summary>
	public class InputKeysSettings : BaseLanguageSettings<InputKey>
	{
		// used for IDs outside the input keys: gives no input
		private InputKey noneKey = new InputKey();

		/// <summary>
		/// Creates the settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public InputKeysSettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.SetRealIDs();
			this.noneKey.inputOrigin = InputKeyType.None;
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get { return "inputKeys"; }
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.InputKey; }
		}

		/// <summary>
		/// Gets the input key with the ID; an ID outside the input keys gives a key without input.
		/// </summary>
		/// <param name="index">The ID of the input key.</param>
		public new InputKey Get(int index)
		{
			return index >= 0 && index < this.data.Length ? this.data[index] : this.noneKey;
		}

		/// <summary>
		/// Checks the input of all input keys (once each frame).
		/// </summary>
		public void Tick()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].Tick();
			}
		}

		/// <summary>
		/// Resets the input of all input keys for this frame, so the input isn't used again.
		/// </summary>
		/// <param name="resetUnityInput">The engine's input axes are also reset.</param>
		public void ResetInputAxes(bool resetUnityInput)
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].ResetInput();
			}
			if(resetUnityInput)
			{
				Input.ResetInputAxes();
			}
		}

		/// <summary>
		/// Resets the axis values given by control HUDs (after the HUDs were checked).
		/// </summary>
		public void ResetAxisHUD()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].ResetAxisHUD();
			}
		}
	}
}
