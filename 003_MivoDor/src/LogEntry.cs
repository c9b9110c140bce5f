/*
 * Tracks which log texts of one log have been learned, storing them as indices into ORK.LogTexts
 * whose logID matches the log's ID. Display calls such as names, icons, content and info are
 * passed on to the log settings looked up by ID at construction. A new-content flag reports real
 * changes to ORK.Game.Logs. SaveGame and LoadGame store the index list and that flag in a
 * DataObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A log entry, containg the list of texts that were learned.
	/// </summary>
	public class LogEntry : ISaveData, IContent, IContentSimple, IMarkNewContent
	{
		/// <summary>
		/// Looked up once in the constructors. ID, TypeID and every display call read from it, so
		/// the given logID has to resolve to a log.
		/// </summary>
		private Log settings;
		
		/// <summary>
		/// Indices into ORK.LogTexts, not positions within this log. LearnAllTexts never adds
		/// duplicates, but LoadGame copies the stored values as they are.
		/// </summary>
		public List<int> texts = new List<int>();
		
		private bool isNewContent = false;
		
		
		public LogEntry(int logID)
		{
			this.settings = ORK.Logs.Get(logID);
		}
		
		public LogEntry(int logID, DataObject data)
		{
			this.settings = ORK.Logs.Get(logID);
			this.LoadGame(data);
		}
		
		public void Clear()
		{	
			if(this.texts.Count > 0)
			{
				this.texts.Clear();
			}
		}
		
		/// <summary>
		/// Adds the index of every log text belonging to this log that is not yet learned. Returns
		/// true only if at least one was added, so it returns false when all were already known.
		/// </summary>
		public bool LearnAllTexts()
		{
			bool learned = false;
			for(int i = 0; i < ORK.LogTexts.Count; ++i)
			{
				if(ORK.LogTexts.Get(i).logID == this.settings.ID)
				{
					if(!this.texts.Contains(i))
					{
						learned = true;
						this.texts.Add(i);
					}
				}
			}
			return learned;
		}
		
		/// <summary>
		/// True when every log text with this log's ID is learned, and also true when the log has
		/// no texts at all. Each match is checked with a scan of the texts list, so the cost grows
		/// with both lists.
		/// </summary>
		public bool Complete
		{
			get
			{
				for(int i = 0; i < ORK.LogTexts.Count; ++i)
				{
					if(ORK.LogTexts.Get(i).logID == this.settings.ID)
					{
						if(!this.texts.Contains(i))
						{
							return false;
						}
					}
				}
				return true;
			}
		}
		
		public Log Settings
		{
			get
			{
				return this.settings;
			}
		}
		
		public void UnmarkID(int id)
		{
			
		}
		
		public bool IsNewContent
		{
			get
			{
				return this.isNewContent;
			}
			set
			{
				// The data-changed call only happens on an actual change, so setting the same
				// value again does nothing.
				if(this.isNewContent != value)
				{
					this.isNewContent = value;
					ORK.Game.Logs.MarkDataChanged(false);
				}
			}
		}
		
		public string GetName()
		{
			return this.settings.GetName();
		}
		
		public string GetShortName()
		{
			return this.settings.GetShortName();
		}
		
		public string GetDescription()
		{
			return this.settings.GetDescription();
		}

		public string GetIconTextCode()
		{
			return this.settings.GetIconTextCode();
		}

		public Texture GetIcon()
		{
			return this.settings.GetIcon();
		}

		public GUIContent GetContent()
		{
			return this.settings.GetContent();
		}
		
		public int ID
		{
			get
			{
				return this.settings.ID;
			}
		}

		public int TypeID
		{
			get
			{
				return this.settings.TypeID;
			}
		}

		public IContentSimple GetTypeContent()
		{
			return this.settings.GetTypeContent();
		}

		public string GetInfo(Combatant c)
		{
			return this.settings.GetInfo(c);
		}

		public DataObject SaveGame()
		{
			DataObject dObject = new DataObject();
			// An empty list writes no texts key. LoadGame handles a missing key by leaving the
			// list empty.
			if(this.texts.Count > 0)
			{
				dObject.Set("texts", this.texts.ToArray());
			}
			dObject.Set("isNewContent", this.isNewContent);
			return dObject;
		}
		
		public void LoadGame(DataObject data)
		{
			// Clearing first means loading replaces the learned texts rather than merging them. A
			// null data object leaves an empty list.
			this.Clear();
			if(data != null)
			{
				int[] items = null;
				data.Get("texts", out items);
				if(items != null && items.Length > 0)
				{
					this.texts.AddRange(items);
				}
				
				data.Get("isNewContent", ref this.isNewContent);
			}
		}
	}
}
