/*
 * Defines custom loot entries and the display-only shortcut made from them. CustomLootSettings
 * holds per-language texts, optional portraits, an optional quantity read from a global float game
 * variable and an optional variable condition. Check decides whether the entry is shown, and
 * Create takes a snapshot of the current quantity into a CustomLootShortcut. The shortcut reads
 * its name, description and icon from the settings in the current game language. For every use,
 * target, price and drag query it returns false, zero, null or an empty list, so it can be listed
 * but does nothing when chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	public class CustomLootSettings : BaseData
	{
		[ORKEditorInfo (endFoldout=true, separator=true, labelText="Quantity Variable Key (Global Float)")]
		[ORKEditorLayout (endCheckGroup=true, autoInit=true)]
		public StringValue quantityKey;

		[ORKEditorInfo (endFoldout=true)]
		[ORKEditorLayout ("useVariableCondition", true, endCheckGroup=true, autoInit=true)]
		public VariableCondition variableCondition;

		[ORKEditorArray (ORKDataType.Language, foldout=true, languageFoldout=true)]
		public LanguageContent[] languageInfo = ArrayHelper.CreateArray<LanguageContent> (ORK.Languages.Count);

		[ORKEditorHelp ("Use Quantity", "This custom loot has a quantity that can be displayed." +
		                "\nThe quantity uses a global float game variable.", "")]
		[ORKEditorInfo ("Quantity Settings", "Custom loot can optionally have a quantity using global float game variables.", "")]
		public bool useQuantity = false;
		[ORKEditorHelp ("Require Quantity", "A quantity of at least 1 is required to display this custom loot." +
		                "\nI.e. if the used global float variable is below 1, this custom loot will not be displayed.", "")]
		[ORKEditorLayout ("useQuantity", true)]
		public bool requireQuantity = true;

		[ORKEditorHelp ("Use Variable Condition", "Use a variable condition to determine if this custom loot will be displayed.", "")]
		[ORKEditorInfo ("Variable Condition", "Optionally use variable conditions to check if this custom loot will be displayed.", "")]
		public bool useVariableCondition = false;

		[ORKEditorInfo ("Portraits", "The custom loot can display a portrait.", "", endFoldout=true)]
		[ORKEditorArray (false, "Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			isMove=true, isCopy=true,
			foldout=true,
			foldoutText=new string[]{"Portrait", "Define the portrait that will be used.", ""})]
		public TypeImagePortrait[] portrait = new TypeImagePortrait[0];

		public CustomLootSettings ()
		{
			
		}
		
		/// <summary>
		/// Hides the entry in two cases. The first is when quantity is used and required but the
		/// global float is below 1, e.g. 0.5. The second is when the variable condition is enabled
		/// and fails. With both options off it always returns true.
		/// </summary>
		public bool Check ()
		{
			if (this.useQuantity && this.requireQuantity &&
			    !ORK.Game.Variables.CheckFloat (this.quantityKey.GetValue (), 1.0f,
			                                    0, ValueCheckType.IsGreaterEqual))
			{
				return false;
			}
			
			if (this.useVariableCondition && !this.variableCondition.CheckVariables ())
			{
				return false;
			}
			
			return true;
		}
		
		public CustomLootShortcut Create ()
		{
			// The float is cast to int, which truncates toward zero, so 2.7 becomes 2. Without
			// quantity the shortcut gets -1, which GetInfo turns into an empty string.
			return new CustomLootShortcut (this, this.useQuantity ? (int)ORK.Game.Variables.GetFloat (this.quantityKey.GetValue ()) : -1);
		}
	}
	
	public class CustomLootShortcut : IShortcut
	{
		/// <summary>
		/// Kept as a reference, and every text getter reads it again on each call, so changes to
		/// the settings show up in an existing shortcut.
		/// </summary>
		private CustomLootSettings settings;
		/// <summary>
		/// Set once from the game variable by Create and not read from the variable again
		/// afterwards; only the Quantity setter changes it.
		/// </summary>
		private int quantity = 0;
		
		public CustomLootShortcut (CustomLootSettings settings, int quantity)
		{
			this.settings = settings;
			this.quantity = quantity;
		}

		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}

		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity (this.Quantity);
			}
		}

		public string FormatQuantity (int quantity)
		{
			// Uses the item quantity format from the global text display settings; with the
			// default "0", 12 gives "12".
			return quantity.ToString (ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}
		
		public int TypeID
		{
			get
			{
				return -1;
			}
		}
		
		public int ID
		{
			get
			{
				return -1;
			}
		}
		
		public int BuyPrice (Combatant user)
		{
			return 0;
		}
		
		public int SellPrice (Combatant user)
		{
			return 0;
		}
		
		public bool CanTarget (Combatant user, Combatant target)
		{
			return false;
		}
		
		public bool CanUse (Combatant combatant, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		
		public GUIContent GetContent ()
		{
			return this.settings.languageInfo [ORK.Game.Language].GetContent ();
		}
		
		public IShortcut GetCopy (int quantity)
		{
			return new CustomLootShortcut (this.settings, this.quantity);
		}
		
		public string GetDescription ()
		{
			return this.settings.languageInfo [ORK.Game.Language].GetDescription ();
		}
		
		public ShortcutHUDWrapper GetDrag (Combatant user)
		{
			return null;
		}
		
		public Texture GetIcon ()
		{
			return this.settings.languageInfo [ORK.Game.Language].GetIcon ();
		}
		
		public string GetIconTextCode ()
		{
			return "";
		}
		
		public string GetInfo (Combatant c)
		{
			// Only positive quantities are shown, so 0 and the -1 used when quantity is off both
			// give an empty string.
			return this.quantity > 0 ? this.QuantityFormatted : "";
		}
		
		public string GetName ()
		{
			return this.settings.languageInfo [ORK.Game.Language].GetName ();
		}
		
		public IPortrait GetPortrait (int typeID)
		{
			// Returns the first portrait whose typeID matches, or null when none matches or the
			// array is empty.
			for (int i = 0; i < this.settings.portrait.Length; i++)
			{
				if (this.settings.portrait [i].typeID == typeID)
				{
					return this.settings.portrait [i];
				}
			}
			return null;
		}
		
		public List<Combatant> GetPossibleTargets (Combatant user, List<Combatant> available)
		{
			return new List<Combatant> ();
		}
		
		public StatusPreview GetPreview (Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		
		public string GetShortName ()
		{
			return this.settings.languageInfo [ORK.Game.Language].GetShortName ();
		}
		
		public IContentSimple GetTypeContent ()
		{
			return null;
		}
		
		public bool IsDropable ()
		{
			return false;
		}
		
		public bool IsEqual (IShortcut shortcut)
		{
			return false;
		}
		
		public bool IsUseable (UseableIn useIn)
		{
			return false;
		}
		
		public bool Use (Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}

		/// <summary>
		/// Saves and loads no state; SaveGame returns an empty DataObject.
		/// </summary>
		public void LoadGame (DataObject data)
		{
			// no data to load
		}

		public DataObject SaveGame ()
		{
			var data = new DataObject ();
			// no data to save
			return data;
		}
	}
}
