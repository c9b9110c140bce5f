namespace MivoDor
{
	/// <summary>
	/// An input axis (an input key's axis value) used to change a selection.
	/// </summary>
	public class AxisControl : BaseData
	{
		/// <summary>
		/// The input key of the axis.
		/// </summary>
		[ORKEditorHelp("Input Key", "Select the input key used as axis.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int keyID = -1;

		/// <summary>
		/// The axis is inverted.
		/// </summary>
		[ORKEditorHelp("Invert Axis", "The axis value is inverted.", "")]
		public bool invert = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public AxisControl()
		{
		}

		/// <summary>
		/// Checks if the axis has input (an axis value other than 0).
		/// </summary>
		public bool HasInput()
		{
			return this.GetAxis(false) != 0;
		}

		/// <summary>
		/// Gets the axis value.
		/// </summary>
		/// <param name="ignoreBlocked">The value is also returned while the input key is blocked.</param>
		public float GetAxis(bool ignoreBlocked)
		{
			InputKey key = ORK.InputKeys.Get(this.keyID);
			bool blocked = key.Blocked;
			if(ignoreBlocked)
			{
				key.Blocked = false;
			}
			float value = key.GetAxis();
			key.Blocked = blocked;
			return this.invert ? -value : value;
		}
	}
}
