using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A bestiary entry: what is known about a combatant (of a class and levels when the
	/// bestiary separates entries) and the areas it was found in.
	/// </summary>
	public class BestiaryEntry : IContent, IMarkNewContent, ISaveData
	{
		private string key = "";

		private int id = 0;

		private int classID = 0;

		private int level = 1;

		private int classLevel = 1;

		private bool isComplete = false;

		private bool isNewContent = false;

		private Combatant combatant;

		/// <summary>
		/// What is known about the combatant.
		/// </summary>
		public BestiaryStatus status = new BestiaryStatus();

		/// <summary>
		/// Whether the entry learned something that isn't viewed yet.
		/// </summary>
		public bool statusChanged = false;

		/// <summary>
		/// The areas the combatant was found in.
		/// </summary>
		public List<int> areaIDs = new List<int>();

		/// <summary>
		/// The areas added since the entry was viewed.
		/// </summary>
		public List<int> newAreaIDs = new List<int>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryEntry"/> class.
		/// </summary>
		/// <param name="key">The key, 'combatant' or 'combatant-class-level-classLevel'.</param>
		public BestiaryEntry(string key)
		{
			this.key = key;
			string[] part = key.Split('-');
			int.TryParse(part[0], out this.id);
			if(part.Length == 4)
			{
				int.TryParse(part[1], out this.classID);
				int.TryParse(part[2], out this.level);
				int.TryParse(part[3], out this.classLevel);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.BestiaryEntry"/> class from saved data.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="data">The saved data.</param>
		public BestiaryEntry(string key, DataObject data) : this(key)
		{
			this.LoadGame(data);
		}

		/// <summary>
		/// Gets the combatant ID.
		/// </summary>
		public int ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets the class ID.
		/// </summary>
		public int ClassID
		{
			get { return this.classID; }
		}

		/// <summary>
		/// Gets the level.
		/// </summary>
		public int Level
		{
			get { return this.level; }
		}

		/// <summary>
		/// Gets the class level.
		/// </summary>
		public int ClassLevel
		{
			get { return this.classLevel; }
		}

		/// <summary>
		/// Gets the combatant type ID.
		/// </summary>
		public int TypeID
		{
			get { return ORK.Combatants.Get(this.id).typeID; }
		}

		/// <summary>
		/// Gets or sets whether everything is known.
		/// </summary>
		public bool IsComplete
		{
			get { return this.isComplete; }
			set { this.isComplete = value; }
		}

		/// <summary>
		/// Sets the entry complete when everything is known.
		/// </summary>
		public void CheckComplete()
		{
			if(!this.isComplete && this.status.IsComplete())
			{
				this.isComplete = true;
			}
		}

		/// <summary>
		/// Gets a combatant of the entry (created once, e.g. for notifications and displays).
		/// </summary>
		public Combatant GetCombatant()
		{
			if(this.combatant == null)
			{
				this.combatant = ORK.Combatants.Create(this.id, new Group(), false, false);
				this.combatant.Init();
				this.combatant.FindBestiaryEntry();
			}
			return this.combatant;
		}

		#region IContent
		/// <summary>
		/// Gets the type content.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.CombatantTypes.Get(this.TypeID);
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string GetName()
		{
			return ORK.Combatants.GetName(this.id);
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		public string GetShortName()
		{
			return ORK.Combatants.GetShortName(this.id);
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string GetDescription()
		{
			return ORK.Combatants.GetDescription(this.id);
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		public string GetIconTextCode()
		{
			return ORK.Combatants.Get(this.id).GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public Texture GetIcon()
		{
			return ORK.Combatants.GetIcon(this.id);
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}
		#endregion

		#region IMarkNewContent
		/// <summary>
		/// Unmarks the ID (entries have no IDs to unmark).
		/// </summary>
		/// <param name="id">ID.</param>
		public void UnmarkID(int id)
		{
		}

		/// <summary>
		/// Gets or sets whether the entry is new content.
		/// </summary>
		public bool IsNewContent
		{
			get { return this.isNewContent; }
			set { this.isNewContent = value; }
		}

		/// <summary>
		/// Marks the entry on first add.
		/// </summary>
		public bool MarkFirstAdd()
		{
			return MarkNewContent.Bestiary.MarkFirstAdd(this);
		}

		/// <summary>
		/// Marks the entry on each add.
		/// </summary>
		public bool MarkEachAdd()
		{
			return MarkNewContent.Bestiary.MarkEachAdd(this);
		}

		/// <summary>
		/// Marks the entry on each change.
		/// </summary>
		public bool MarkEachChange()
		{
			return MarkNewContent.Bestiary.MarkEachChange(this);
		}

		/// <summary>
		/// Unmarks the entry when viewed.
		/// </summary>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			return MarkNewContent.Bestiary.UnmarkView(this, unmarkID);
		}

		/// <summary>
		/// Unmarks the entry when selected.
		/// </summary>
		public bool UnmarkSelection(Combatant owner, int unmarkID)
		{
			return MarkNewContent.Bestiary.UnmarkSelection(this, unmarkID);
		}
		#endregion

		#region ISaveData
		/// <summary>
		/// Saves to a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("complete", this.isComplete);
			data.Set("newContent", this.isNewContent);
			data.Set("statusChanged", this.statusChanged);
			data.Set("areas", this.areaIDs.ToArray());
			data.Set("newAreas", this.newAreaIDs.ToArray());
			data.Set("status", this.status.SaveGame());
			return data;
		}

		/// <summary>
		/// Loads from a data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("complete", ref this.isComplete);
				data.Get("newContent", ref this.isNewContent);
				data.Get("statusChanged", ref this.statusChanged);
				int[] tmp = null;
				data.Get("areas", out tmp);
				this.areaIDs = tmp != null ? new List<int>(tmp) : new List<int>();
				tmp = null;
				data.Get("newAreas", out tmp);
				this.newAreaIDs = tmp != null ? new List<int>(tmp) : new List<int>();
				this.status.LoadGame(data.GetFile("status"));
			}
		}
		#endregion
	}
}
