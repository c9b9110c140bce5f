using System.Collections.Generic;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// A quantity selection box: the quantity is chosen with a value input; accepting executes
	/// the exchange.
	/// </summary>
	public class QuantitySelection : IChoice, IValueInputChoice
	{
		private QuantitySelectionSetting setting;

		private QuantityData data;

		private GUIBox box;

		private IntValueInput input;

		private bool accepted = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.QuantitySelection"/> class.
		/// </summary>
		/// <param name="setting">The quantity selection settings.</param>
		/// <param name="data">The exchange.</param>
		public QuantitySelection(QuantitySelectionSetting setting, QuantityData data)
		{
			this.setting = setting;
			this.data = data;
		}

		/// <summary>
		/// Gets the chosen quantity.
		/// </summary>
		public int Quantity
		{
			get
			{
				return this.input != null ? this.input.value : this.data.quantity;
			}
		}

		/// <summary>
		/// Shows the quantity selection box.
		/// </summary>
		public void Show()
		{
			int max = this.data.maxQuantity > 0 ? this.data.maxQuantity : 1;
			this.input = new IntValueInput(this.setting.startMax ? max : 1, 1, max, 1,
				this.setting.fieldName[ORK.Game.Language], "", this.setting.numberInput);
			List<BaseValueInput> inputs = new List<BaseValueInput>();
			inputs.Add(this.input);
			this.box = ORK.GUIBoxes.Create(this.setting.guiBoxID);
			this.box.inPause = this.data.inPause;
			this.box.Content = new ValueInputContent(this.GetText(this.setting.text[ORK.Game.Language]),
				this.GetText(this.setting.title[ORK.Game.Language]), inputs, this, null, 0);
			this.box.InitIn();
			ORK.GUI.FocusBlocked = true;
		}

		private string GetText(string text)
		{
			return text.Replace("%qm", this.data.shortcut.FormatQuantity(this.data.maxQuantity))
				.Replace("%n", this.data.shortcut.GetName());
		}

		/// <summary>
		/// Closes the box without exchanging.
		/// </summary>
		public void Close()
		{
			if(GUIBox.IsActive(this.box))
			{
				this.accepted = false;
				this.box.InitOut();
			}
		}

		/// <summary>
		/// Nothing happens when the value changes; it's read when accepting.
		/// </summary>
		/// <param name="index">The input index.</param>
		/// <param name="origin">The box.</param>
		public void ValueInputChanged(int index, GUIBox origin)
		{
		}

		#region IChoice

		/// <summary>
		/// The selection uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The selection uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The selection uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The box shows the OK button.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The box shows the cancel button.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The OK button is active while the quantity is above 0.
		/// </summary>
		/// <returns><c>true</c> if active.</returns>
		/// <param name="origin">The box.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return this.Quantity > 0;
		}

		/// <summary>
		/// The cancel button is always active.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Accepts the quantity and closes the box; the exchange runs when it's closed.
		/// </summary>
		/// <param name="index">The input index.</param>
		/// <param name="origin">The box.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			this.accepted = true;
			origin.InitOut();
		}

		/// <summary>
		/// Nothing happens when the selection changes.
		/// </summary>
		/// <param name="index">The input index.</param>
		/// <param name="origin">The box.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Closes the box without exchanging.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.accepted = false;
			origin.InitOut();
		}

		/// <summary>
		/// Executes the exchange of the chosen quantity, or tells the caller that nothing was
		/// exchanged.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				this.box = null;
				ORK.GUI.FocusBlocked = false;
				if(this.accepted)
				{
					this.data.quantity = this.Quantity;
					this.data.Execute();
				}
				else if(this.data.callback != null)
				{
					this.data.callback.QuantityCallback(this.data.shortcut, 0, this.data.mode);
				}
			}
		}

		/// <summary>
		/// Nothing happens when the box gains focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Nothing happens when the box loses focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Nothing happens for a click outside the box.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		#endregion
	}
}
