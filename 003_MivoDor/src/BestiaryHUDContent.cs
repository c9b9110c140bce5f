using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The content of a bestiary page: the page text with the status elements of a combatant,
	/// showing only what the bestiary knows of it.
	/// </summary>
	public class BestiaryHUDContent : DialogueContent
	{
		private bool useBestiaryInfo = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryHUDContent"/> class.
		/// </summary>
		/// <param name="parent">The choice interface receiving the box events.</param>
		/// <param name="showOKCancel">The box shows OK and cancel buttons (the parent's buttons are used).</param>
		public BestiaryHUDContent(IChoice parent, bool showOKCancel) : base("", "", null, parent)
		{
		}

		/// <summary>
		/// Gets or sets whether only the bestiary's knowledge of the combatant is shown.
		/// </summary>
		public bool UseBestiaryInfo
		{
			get
			{
				return this.useBestiaryInfo;
			}
			set
			{
				if(this.useBestiaryInfo != value)
				{
					this.useBestiaryInfo = value;
					this.NewContent = true;
				}
			}
		}
	}
}
