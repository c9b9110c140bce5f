/*
 * Defines a scene object type that holds the defaults for scene objects: the object-variable text
 * code flag, a cursor change and custom text codes. SceneObject.Cursor falls back to this type's
 * cursor change when a scene object has no override of its own. Unlike SceneObject, every field
 * here is given an initializer, so cursorChange and textCode are never null after construction.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// SceneObjectType.
	/// </summary>
	public class SceneObjectType : BaseLanguageData, ICustomTextCodes
	{
		#region Cursor Change & Object Variable Text Codes

		[ORKEditorHelp("Object Variable Text Codes", "Game variable text codes will use the values of object variables " +
			"attached to the game object with the 'Scene Object' component.\n" +
			"If disabled, global variables will be used for game variable text codes.", "")]
		[ORKEditorInfo("Base Settings", "Settings of this scene object type.", "", endFoldout = true)]
		public bool useObjectVariableTextCodes = false;

		[ORKEditorInfo("Cursor Change", "Scene objects of this scene object type can change the cursor while being over the scene object.\n" +
			"Scene objects can optionally override the cursor of their scene object type." +
			"The game object with the 'Scene Object' component needs a collider attached for this to work.", "", endFoldout = true)]
		public CursorChange cursorChange = new CursorChange();

		#endregion

		[ORKEditorInfo("Custom Text Codes", "Scene Objects can overrule custom text codes defined in 'Menus > Text Codes'.\n" +
			"Dialogues will first use text codes of the speaker's actor (e.g. coming from a scene object component), " +
			"before using the default custom text codes.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Custom Text Code", "Adds a custom text code.", "", "Remove", "Removes this custom text code.", "",
			isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Custom Text Code", "Define the text code and its replacement text.", "" })]
		public CustomTextCode[] textCode = new CustomTextCode[0];

		public SceneObjectType()
		{ }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the scene object type.</param>
		public SceneObjectType(string name) : base(name)
		{ }

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			// Same format as SceneObject's icon code but with the type prefix, so the two kinds of
			// icon can be told apart in text.
			return TextCode.SceneObjectTypeIcon + this.realID + "#";
		}

		#region Custom Text Codes

		public void ReplaceCustomTextCodes(ref string text)
		{
			// Codes run in array order, so each code sees the text left by the previous one; an
			// empty array leaves the text unchanged.
			for (int n = 0; n < this.textCode.Length; n++)
			{
				this.textCode[n].Replace(ref text);
			}
		}

		#endregion
	}
}
