using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A content with a text and value inputs: the selected input is changed with the left and
	/// right keys; changes reach the value input choice interface.
	/// </summary>
	public class ValueInputContent : DialogueContent
	{
		private List<BaseValueInput> inputs;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ValueInputContent"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name shown in the name box.</param>
		/// <param name="inputs">The value inputs.</param>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="portrait">The portrait, or null.</param>
		/// <param name="selection">The selected input.</param>
		public ValueInputContent(string text, string name, List<BaseValueInput> inputs, IChoice parent,
			IPortrait portrait, int selection) : base(text, name, null, parent, 0, portrait)
		{
			this.inputs = inputs;
			this.selection = Mathf.Clamp(selection, 0, Mathf.Max(0, inputs.Count - 1));
		}

		/// <summary>
		/// Gets the value inputs.
		/// </summary>
		public List<BaseValueInput> Inputs
		{
			get
			{
				return this.inputs;
			}
		}

		/// <summary>
		/// Gets or sets the selected input.
		/// </summary>
		public override int Selection
		{
			get
			{
				return this.selection;
			}
			set
			{
				int index = Mathf.Clamp(value, 0, Mathf.Max(0, this.inputs.Count - 1));
				if(this.selection != index)
				{
					this.selection = index;
					if(this.ControlInterface != null && this.box != null)
					{
						this.ControlInterface.SelectionChanged(this.selection, this.box);
					}
				}
			}
		}

		/// <summary>
		/// Changes the text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void UpdateText(string text)
		{
			this.text = text != null ? text : "";
			this.NewContent = true;
		}

		/// <summary>
		/// Lays the text and inputs out in the box.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			float height = this.textLabel != null ? this.textLabel.bounds.height + this.box.Settings.choiceSpacing.y : 0;
			float maxXPos = 0;
			float maxValueWidth = 0;
			Rect textBounds = new Rect(0, 0, this.contentBounds.width, this.contentBounds.height);
			for(int i = 0; i < this.inputs.Count; i++)
			{
				this.inputs[i].CreateField(this.box, textBounds, height, ref maxXPos, ref maxValueWidth);
				height = this.inputs[i].bounds.y + this.inputs[i].bounds.height;
			}
			for(int i = 0; i < this.inputs.Count; i++)
			{
				this.inputs[i].AlignField(this.box, maxXPos, textBounds.width - maxXPos);
			}
			this.FitHeight(height);
		}

		/// <summary>
		/// Ticks the content: the selected input is changed with the left and right keys.
		/// </summary>
		public override void Tick()
		{
			if(this.box != null && this.box.Focused && this.box.controlable && this.inputs.Count > 0 &&
				!this.box.IsClosing && !this.box.IsClosed)
			{
				MenuSettings controls = this.box.Controls;
				if(controls.LeftKey.GetButton())
				{
					this.ChangeInput(-1);
					return;
				}
				else if(controls.RightKey.GetButton())
				{
					this.ChangeInput(1);
					return;
				}
				else if(controls.UpKey.GetButton())
				{
					this.Selection = this.selection > 0 ? this.selection - 1 : this.inputs.Count - 1;
					return;
				}
				else if(controls.DownKey.GetButton())
				{
					this.Selection = this.selection < this.inputs.Count - 1 ? this.selection + 1 : 0;
					return;
				}
				else if(controls.AcceptKey.GetButton() && this.inputs[this.selection].OkPressed())
				{
					ORK.InputKeys.ResetInputAxes(true);
					this.InputChanged(this.selection);
					return;
				}
				else if(controls.AcceptKey.GetButton() && ORK.Control.CheckAcceptAllowed())
				{
					ORK.InputKeys.ResetInputAxes(true);
					this.Accept();
					return;
				}
			}
			base.Tick();
		}

		/// <summary>
		/// Changes the selected input.
		/// </summary>
		/// <param name="change">The change, e.g. -1 for left.</param>
		public void ChangeInput(int change)
		{
			if(this.selection < this.inputs.Count && this.inputs[this.selection].isActive &&
				this.inputs[this.selection].HorizontalChange(change))
			{
				this.box.Audio.PlayCursor();
				this.InputChanged(this.selection);
			}
		}

		/// <summary>
		/// Tells the choice interface that an input changed.
		/// </summary>
		/// <param name="index">The input index.</param>
		private void InputChanged(int index)
		{
			if(this.ControlInterface is IValueInputChoice)
			{
				((IValueInputChoice)this.ControlInterface).ValueInputChanged(index, this.box);
			}
		}

		/// <summary>
		/// Accepts the content: the choice interface gets the selected input.
		/// </summary>
		/// <returns><c>true</c> if accepted.</returns>
		public override bool Accept()
		{
			if(this.ControlInterface != null && this.ControlInterface.IsOKButtonActive(this.box))
			{
				this.box.Audio.PlayAccept();
				this.ControlInterface.ChoiceSelected(this.selection, this.box);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Draws the text and inputs.
		/// </summary>
		public override void ShowWindow()
		{
			base.ShowWindow();
			GUI.BeginGroup(this.contentBounds);
			for(int i = 0; i < this.inputs.Count; i++)
			{
				if(this.inputs[i].ShowField(this.box, i, i == this.selection && this.box.Focused))
				{
					this.selection = i;
					this.InputChanged(i);
				}
			}
			GUI.EndGroup();
		}

		/// <summary>
		/// Creates the new UI objects of the text and inputs.
		/// </summary>
		public override void CreateNewUI()
		{
			base.CreateNewUI();
			if(this.panel != null)
			{
				for(int i = 0; i < this.inputs.Count; i++)
				{
					int index = i;
					this.inputs[i].CreateObject(i, this.box, this.panel, delegate(int change)
					{
						this.selection = index;
						this.inputs[index].UpdateObjectInput();
						this.InputChanged(index);
					});
				}
			}
		}

		/// <summary>
		/// Puts the new UI objects of the inputs back when the box closes.
		/// </summary>
		public override void Closed()
		{
			for(int i = 0; i < this.inputs.Count; i++)
			{
				this.inputs[i].ToPool();
			}
			base.Closed();
		}
	}
}
