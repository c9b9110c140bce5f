using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.UI
{
	/// <summary>
	/// Wait label.
	/// </summary>
	public class WaitLabel : BaseLabel
	{
		// ################################################################################
		// Variables

		/// <summary>
		/// Wait time in seconds.
		/// </summary>
		public float time;


		// ################################################################################
		// Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="t"></param>
		public WaitLabel (float t)
		{
			// Only stored here; this label draws nothing, so the time is read by whatever code
			// shows the label sequence.
			this.time = t;
		}
		
		// ################################################################################
		// Content functions

		/// <summary>
		/// Label's length.
		/// </summary>
		public override int Length
		{
			get
			{
				// Zero length means typing over this label reveals no letters, so it adds no
				// visible characters to a text run.
				return 0;
			}
		}
		
		/// <summary>
		/// Reveals the content.
		/// </summary>
		public override void Show ()
		{
			
		}
		
		/// <summary>
		/// Reveals a maximum of length letters.
		/// </summary>
		/// <param name="length"></param>
		public override void Show (int length)
		{
			
		}
		
		/// <summary>
		/// Sets the content to a position.
		/// </summary>
		/// <param name="position"></param>
		public override void ShowAt (Vector2 position)
		{
			
		}
		
		/// <summary>
		/// Changes the X position of the displayed content.
		/// </summary>
		/// <param name="add"></param>
		public override void ChangeX (float add)
		{
			
		}
		
		/// <summary>
		/// Changes the Y position of the displayed content.
		/// </summary>
		/// <param name="add"></param>
		public override void ChangeY (float add)
		{
			
		}
		
		// ################################################################################
		// UI/UGUI functions

		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="box"></param>
		/// <param name="parent"></param>
		/// <param name="addNoFlash"></param>
		/// <param name="poolUnregister"></param>
		public override void CreateObject (GUIBox box,
		                                   GameObject parent,
		                                   bool addNoFlash,
		                                   bool poolUnregister)
		{
			
		}
		
		/// <summary>
		/// Updates the UI-Text-Typing.
		/// </summary>
		/// <param name="length"></param>
		/// <param name="show"></param>
		public override void NewUITyping (int length,
		                                  bool show)
		{
			
		}
    }
}
