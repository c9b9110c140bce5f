using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A choice button of the new UI: the GUI box and the index of the choice it stands for.
	/// </summary>
	public class UIChoiceButtonComponent : MonoBehaviour
	{
		/// <summary>
		/// The GUI box of the choice.
		/// </summary>
		public GUIBox box;

		/// <summary>
		/// The index of the choice (-1 if none).
		/// </summary>
		public int index = -1;


		/// <summary>
		/// Removes the choice (before the button is pooled).
		/// </summary>
		public void Clear()
		{
			this.box = null;
			this.index = -1;
		}
	}
}
