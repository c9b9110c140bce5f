/*
 * Holds the data of one area: its area type, its portraits and optional notification layouts that
 * can replace the default area notification layout. Menus and notifications read it through its
 * content interfaces. TypeID and GetTypeContent look up the type in ORK.AreaTypes, GetPortrait
 * picks from the portrait array, and GetIconTextCode builds a text code from the area's realID.
 * SetData loads the base data first and can then turn a single nested portrait entry into the
 * portrait array.
 */
using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class Area : BaseLanguageData, IContent, IContentSimple, IPortraitContent
	{
		/// <summary>
		/// Gets the portrait, if it has one defined, of the area type provided.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">The requested area type for getting the portrait.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// The lookup by portrait type is left to TypeImagePortrait. The area only supplies its
			// own portrait array, which stays empty unless portraits were added or loaded.
			return TypeImagePortrait.GetPortrait(typeID, this.portrait);
		}
		
		[ORKEditorHelp("Area Type", "Select the area type of this area.\nArea types are used to separate different visited areas in menus.", "")]
		public int typeID = 0;

		public int TypeID
		{
			get
			{
				return this.typeID;
			}
		}

		[ORKEditorInfo(
			"Portraits",
			"The area can display a portrait in notifications and menus when it's selected.",
			"",
			endFoldout = true)]
		[ORKEditorArray(
			false, "Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			foldout = true, foldoutText = new string[] {"Portrait", "Define the portrait that will be used.", ""},
			isMove = true, isCopy = true)]
		public TypeImagePortrait[] portrait = new TypeImagePortrait[0];
		
		[ORKEditorHelp("Own Layout", "This area overrides the default area notification layout setting (defined in the game settings).", "")]
		[ORKEditorInfo(
			"Notification Layout",
			"An area can override the default area notification layout setting (found in the game settings).",
			"")]
		public bool ownLayout = false;

		[ORKEditorInfo(
			"Area Notification Layout",
			"Notification shown when entering this area.",
			"",
			endFoldout = true,
			label = new string[] {"%n = area name, %d = area description, %i = area icon", "%tn = type name, %td = type description, %ti = type icon"})]
		[ORKEditorLayout(autoInit = true)]
		public AreaNotificationLayout layout;
		
		[ORKEditorHelp("Use New Area Notification", "Show a different notification when first entering the area.\nOnly used if 'Show Once' is disabled in the 'Area Settings' in the game settings.", "")]
		[ORKEditorLayout("ownLayout", true, autoInit = true)]
		public bool useNewAreaNotification = false;

		[ORKEditorInfo(
			"New Area Notification Layout",
			"Notification shown when entering this area for the first time.",
			"",
			endFoldout = true,
			endFolds = 2,
			label = new string[] {"%n = area name, %d = area description, %i = area icon", "%tn = type name, %td = type description, %ti = type icon"})]
		[ORKEditorLayout("useNewAreaNotification", true, endCheckGroup = true, autoInit = true)]
		public AreaNotificationLayout newAreaLayout;
	
		public Area()
		{}
	
		public Area(string name) : base(name)
		{}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// A nested "portrait" object is only taken over if it holds an "image" texture. In
			// that case the whole array is replaced by one entry read from that object, and any
			// portraits set before are dropped. Without the texture the array stays as it was.
			if (data.Contains<DataObject>("portrait"))
			{
				DataObject d = data.GetFile("portrait");
				if (d.Contains<Texture>("image"))
				{
					this.portrait = new TypeImagePortrait[1];
					this.portrait[0] = new TypeImagePortrait();
					this.portrait[0].SetData(d);
				}
			}
		}

		public override string GetIconTextCode()
		{
			// The code is the icon prefix, then the realID, then a closing "#". For example,
			// realID 5 gives the prefix followed by "5#".
			return TextCode.AreaIcon + this.realID + "#";
		}

		public IContentSimple GetTypeContent()
		{
			return ORK.AreaTypes.Get(this.typeID);
		}

		/// <summary>
		/// Areas add no combatant-specific info, so the combatant is ignored and the result is
		/// always empty.
		/// </summary>
		public string GetInfo(Combatant c)
		{
			return "";
		}
	}
}
