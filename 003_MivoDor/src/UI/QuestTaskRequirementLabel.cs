using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Label for multi label requirements.
	/// </summary>
	public class QuestTaskRequirementLabel : BaseLabel
	{
		/// <summary>
		/// The child labels drawn as one group; the group bounds enclose all of them.
		/// </summary>
		public List<BaseLabel> label;

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="MivoDor.UI.QuestTaskRequirementLabel"/> class.
		/// </summary>
		/// <param name="label">Label.</param>
		public QuestTaskRequirementLabel(List<BaseLabel> label)
		{
			this.Update(label);
		}

		/// <summary>
		/// Read-only length property.
		/// </summary>
		/// <value>The length.</value>
		public override int Length { get { return 0; } }

		/// <summary>
		/// Updates the label.
		/// </summary>
		/// <param name="label">Label.</param>
		public void Update(List<BaseLabel> label)
		{
			this.label = label;
			// With an empty list the previous bounds are kept unchanged.
			if(this.label.Count > 0)
			{
				// The bounds are seeded from the first label so the union does not include the
				// origin.
				this.bounds = this.label[0].bounds;
				for(int i = 1; i < this.label.Count; ++i)
				{
					ValueHelper.RectCombine(ref this.bounds, this.label[i].bounds);
				}
			}
		}

		/// <summary>
		/// Shows the label.
		/// </summary>
		public override void Show()
		{
			for(int i = 0; i < this.label.Count; ++i)
			{
				this.label[i].Show();
			}
		}

		/// <summary>
		/// Shows the label with length
		/// \if UNITY_PRO
		/// do not use.
		/// \endif
		/// </summary>
		public override void Show(int length)
		{
			this.Show();
		}

		/// <summary>
		/// Shows the label at the position.
		/// </summary>
		/// <param name="position">Position.</param>
		public override void ShowAt(Vector2 position)
		{
			for(int i = 0; i < this.label.Count; ++i)
			{
				this.label[i].ShowAt(position);
			}
		}

		/// <summary>
		/// Moves x pixels.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeX(float add)
		{
			// The group bounds are moved together with every child so they stay in step.
			this.bounds.x += add;
			for(int i = 0; i < this.label.Count; ++i)
			{
				this.label[i].ChangeX(add);
			}
		}

		/// <summary>
		/// Moves y pixels.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			for(int i = 0; i < this.label.Count; ++i)
			{
				this.label[i].ChangeY(add);
			}
		}

		/// <summary>
		/// Sets the size of the label.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public override void SetSize(float width, float height)
		{
			// Every child is given the full group size, not a share of it.
			if(this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;
				for(int i = 0; i < this.label.Count; ++i)
				{
					this.label[i].SetSize(width, height);
				}
			}
		}

		/// <summary>
		/// Set the height of the label.
		/// </summary>
		/// <param name="height">Height.</param>
		public override void SetHeight(float height)
		{
			if(this.allowResize)
			{
				this.bounds.height = height;
				for(int i = 0; i < this.label.Count; ++i)
				{
					this.label[i].SetHeight(height);
				}
			}
		}

		/// <summary>
		/// Creates the gui object.
		/// \if UNITY_PRO
		/// Do not use.
		/// \endif
		/// </summary>
		public override void CreateObject(GUIBox box, GameObject parent,
			bool addNoFlash, bool poolUnregister)
		{
			// Only this method guards against a null list; the others assume it was set.
			if(this.label != null)
			{
				for(int i = 0; i < this.label.Count; ++i)
				{
					this.label[i].CreateObject(box, parent, addNoFlash, poolUnregister);
				}
			}
		}
		
		/// <summary>
		/// Not supported.
		/// \if UNITY_PRO
		/// Do not use.
		/// \endif
		/// </summary>
		/// <param name="length">Length.</param>
		/// <param name="show">If set to <c>true</c> show.</param>
		public override void NewUITyping(int length, bool show)
		{
		}
	}
}
