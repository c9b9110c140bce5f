namespace MivoDor.Events
{
	using System.Collections.Generic;

	using UnityEngine;

	using MivoDor;
	
	/// <summary>
	/// Event selected data.
	/// </summary>
	public class EventSelectedData : EventSelectedDataOrigin
	{
		/// <summary>
		/// The selected data key.
		/// </summary>
		[ORKEditorInfo(labelText="Selected Key")]
		public EventString key = new EventString();


		/// <summary>
		/// Creates a new instance of <see cref="EventSelectedData"/>.
		/// </summary>
		public EventSelectedData()
		{}
		
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>
		/// The info text.
		/// </returns>
		public string GetInfoText()
		{
			// Produces the key text followed by the origin in brackets, e.g. "target(Local)". No
			// space is put before the bracket.
			return this.key.GetInfoText()+"("+this.origin.ToString()+")";
		}


		/// <summary>
		/// Gets the count of selected data.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <returns>
		/// The count of selected data.
		/// </returns>
		public int GetCount(BaseEvent baseEvent)
		{
			// Each wrapper resolves the key from the event at call time and hands it to the
			// key-taking overload of the base class.
			return this.GetCount(baseEvent, this.key.GetValue(baseEvent));
		}
		
		/// <summary>
		/// Gets the selected data.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <returns>
		/// The selected data list.
		/// </returns>
		public List<object> GetSelectedData(BaseEvent baseEvent)
		{
			return this.GetSelectedData(baseEvent,
					this.key.GetValue(baseEvent)
			);
		}
		
		/// <summary>
		/// Change the selected data list.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		/// <param name="data">The data.</param>
		/// <param name="changeType">The change type.</param>
		public void Change(BaseEvent baseEvent, object data,
			ListChangeType changeType)
		{
			this.Change(
				baseEvent,
				this.key.GetValue(baseEvent),
				data,
				changeType
			);
		}
	}
}
