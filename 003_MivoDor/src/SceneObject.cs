/*
 * Defines a scene object from the editor: a type ID plus optional overrides of that type's
 * settings. Cursor returns the object's own cursor change when ownCursorChange is set. Otherwise
 * it looks up the type in ORK.SceneObjectTypes by typeID, the same lookup GetTypeContent uses.
 * Custom text codes are applied in array order to text passed by reference. The icon text code is
 * built from realID. Both constructors set the same defaults and leave cursorChange and
 * objectVariables unset.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// SceneObject wrapper.
	/// Each scene objects has additional values defining its behaviour.
	/// </summary>
	public class SceneObject : BaseLanguageData, IContent, IContentSimple, ICustomTextCodes
	{
		/// <summary>
		/// Key into ORK.SceneObjectTypes, used by Cursor and GetTypeContent.
		/// </summary>
		[ORKEditorHelp("Type", "Select the scene object type.", "")]
		public int typeID;

		[ORKEditorHelp("No Tooltip", "This scene object doesn't cause tooltips.", "")]
		public bool noTooltip;
		[ORKEditorHelp("Object Variable Text Codes", "Game variable text codes will use the values of object variables " +
			"attached to the game object with the 'Scene Object' component.\n" +
			"If disabled, global variables will be used for game variable text codes.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool useObjectVariableTextCodes;

		#region Cursor Change

		[ORKEditorHelp("Own Cursor Change", "This scene object overrides the cursor change of the scene object type.", "")]
		[ORKEditorInfo("Cursor Change", "Scene objects can change the cursor while being over the scene object.\n" +
			"This scene object can optionally override the cursor of the selected scene object type." +
			"The game object with the 'Scene Object' component needs a collider attached for this to work.", "")]
		public bool ownCursorChange;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownCursorChange", true, endCheckGroup = true, autoInit = true)]
		public CursorChange cursorChange;

		#endregion

		#region Object Variables

		[ORKEditorHelp("Use Object Variables", "Automatically adds an 'Object Variables' component to the scene object's game object.\n" +
			"Object variables are used to bind game variables to game objects in the scene.", "")]
		[ORKEditorInfo("Object Variable Settings", "You can automatically add an 'Object Variables' component to the scene object's game object.\n" +
			"The object variables can be initialized with default values.", "")]
		public bool useObjectVariables;

		/// <summary>
		/// Neither constructor creates it; it stays null until something assigns it.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useObjectVariables", true, endCheckGroup = true, autoInit = true)]
		public ObjectVariableSetting objectVariables;

		#endregion

		[ORKEditorInfo("Custom Text Codes", "Scene Objects can overrule custom text codes defined in 'Menus > Text Codes'.\n" +
			"Dialogues will first use text codes of the speaker's actor (e.g. coming from a scene object component), " +
			"before using the default custom text codes.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Custom Text Code", "Adds a custom text code.", "", "Remove", "Removes this custom text code.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Custom Text Code", "Define the text code and its replacement text.", "" })]
		public CustomTextCode[] textCode;

		/// <summary>
		/// Defaults match the named constructor so both ways of creating the object behave alike.
		/// </summary>
		public SceneObject()
		{
			this.typeID = 0;
			this.noTooltip = false;
			this.useObjectVariableTextCodes = false;
			this.ownCursorChange = false;
			this.useObjectVariables = false;
			this.textCode = new CustomTextCode[0];
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the scene object.</param>
		public SceneObject(string name) : base(name)
		{
			this.typeID = 0;
			this.noTooltip = false;
			this.useObjectVariableTextCodes = false;
			this.ownCursorChange = false;
			this.useObjectVariables = false;
			this.textCode = new CustomTextCode[0];
		}

		/// <summary>
		/// Gets the Cursor.
		/// </summary>
		/// <value>The cursor.</value>
		public CursorChange Cursor
		{
			get
			{
				if (this.ownCursorChange)
				{
					return this.cursorChange;
				}

				// Without an override, the type's cursor change is used; typeID must be a valid
				// key for ORK.SceneObjectTypes.
				return ORK.SceneObjectTypes.Get(this.typeID).cursorChange;
			}
		}

		/// <summary>
		/// Gets the TypeID.
		/// </summary>
		/// <value>The TypeID.</value>
		public int TypeID
		{
			get
			{
				return this.typeID;
			}
		}

		/// <summary>
		/// Returns the content of the current type id.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return ORK.SceneObjectTypes.Get(this.typeID);
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			// Builds the code as prefix, realID, then "#"; for example realID 3 gives the prefix
			// followed by "3#".
			return TextCode.SceneObjectIcon + this.realID + "#";
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="c">Combatant calling.</param>
		/// <returns>The info text.</returns>
		public string GetInfo(Combatant c)
		{
			// Always returns an empty string; the combatant is not used.
			return "";
		}

		#region Custom Text Codes

		public void ReplaceCustomTextCodes(ref string text)
		{
			// Codes run in array order, so a later code sees the text already changed by earlier
			// ones.
			for (int n = 0; n < this.textCode.Length; n++)
			{
				this.textCode[n].Replace(ref text);
			}
		}

		#endregion
	}
}
