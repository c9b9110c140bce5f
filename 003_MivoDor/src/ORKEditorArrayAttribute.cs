using System;

namespace MivoDor
{
	/// <summary>
	/// How the editor shows an array: add, remove, copy and move buttons, foldouts and data types.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class ORKEditorArrayAttribute : Attribute
	{
		/// <summary>
		/// Shows the add button.
		/// </summary>
		public bool isAdd = false;

		/// <summary>
		/// Title, help text and extra text of the add button.
		/// </summary>
		public string[] addText = new string[] {"Add", "", ""};

		/// <summary>
		/// Shows the remove button.
		/// </summary>
		public bool isRemove = false;

		/// <summary>
		/// Title, help text and extra text of the remove button.
		/// </summary>
		public string[] removeText = new string[] {"Remove", "", ""};

		/// <summary>
		/// The number of elements that can't be removed.
		/// </summary>
		public int noRemoveCount = 0;

		/// <summary>
		/// The field checked before removing.
		/// </summary>
		public string removeCheckField = "";

		/// <summary>
		/// The data type checked before removing.
		/// </summary>
		public ORKDataType removeType = ORKDataType.None;

		/// <summary>
		/// Shows the copy button.
		/// </summary>
		public bool isCopy = false;

		/// <summary>
		/// Shows the move buttons.
		/// </summary>
		public bool isMove = false;

		/// <summary>
		/// Shows the elements side by side.
		/// </summary>
		public bool isHorizontal = false;

		/// <summary>
		/// Shows the elements in boxes.
		/// </summary>
		public bool enbox = false;

		/// <summary>
		/// Adds a separator after each element.
		/// </summary>
		public bool separator = false;

		/// <summary>
		/// The elements are shown (false: only the add and remove buttons frame them).
		/// </summary>
		public bool isVisible = true;

		/// <summary>
		/// Each element has a foldout.
		/// </summary>
		public bool foldout = false;

		/// <summary>
		/// Title, help text and extra text of the element foldouts.
		/// </summary>
		public string[] foldoutText = null;

		/// <summary>
		/// The open state of new element foldouts.
		/// </summary>
		public bool foldoutDefault = true;

		/// <summary>
		/// The element foldouts are named after the languages.
		/// </summary>
		public bool languageFoldout = false;

		/// <summary>
		/// A bold label shown before each element.
		/// </summary>
		public string labelText = "";

		/// <summary>
		/// The elements are named after the data type's entries.
		/// </summary>
		public bool isDataArray = false;

		/// <summary>
		/// The data type's entry names are shown as labels.
		/// </summary>
		public bool isDataLabel = false;

		/// <summary>
		/// The data type the elements belong to (one element per entry).
		/// </summary>
		public ORKDataType dataType = ORKDataType.None;

		/// <summary>
		/// Shows only the elements whose data has the limit value in the limit field.
		/// </summary>
		public bool limitDataArray = false;

		/// <summary>
		/// The field of the data checked.
		/// </summary>
		public string limitFieldName = "";

		/// <summary>
		/// The value checked.
		/// </summary>
		public object limitValue = null;

		/// <summary>
		/// Shows the elements that don't have the limit value.
		/// </summary>
		public bool negateLimit = false;

		/// <summary>
		/// Adds the index to the element names.
		/// </summary>
		public bool nameIndex = false;

		/// <summary>
		/// Shows the elements as text only.
		/// </summary>
		public bool showOnly = false;

		/// <summary>
		/// Sets hidden elements to the default value.
		/// </summary>
		public bool setDefaultValue = false;

		/// <summary>
		/// The default value of hidden elements.
		/// </summary>
		public object defaultValue = null;

		/// <summary>
		/// Editor callback after adding.
		/// </summary>
		public string callbackAdd = "";

		/// <summary>
		/// Editor callback after removing.
		/// </summary>
		public string callbackRemove = "";

		/// <summary>
		/// Editor callback before each element.
		/// </summary>
		public string callbackBefore = "";

		/// <summary>
		/// Editor callback after each element.
		/// </summary>
		public string callbackAfter = "";

		/// <summary>
		/// Editor check callback deciding if an element is shown.
		/// </summary>
		public string checkCallback = "";

		/// <summary>
		/// An array without buttons.
		/// </summary>
		public ORKEditorArrayAttribute()
		{
		}

		/// <summary>
		/// An array with one element per entry of the data type.
		/// </summary>
		public ORKEditorArrayAttribute(ORKDataType type)
		{
			this.isDataArray = true;
			this.dataType = type;
		}

		/// <summary>
		/// An array with add and remove buttons.
		/// </summary>
		public ORKEditorArrayAttribute(bool isVisible, string addTitle, string addHelp, string addExtra,
			string removeTitle, string removeHelp, string removeExtra)
		{
			this.isVisible = isVisible;
			this.isAdd = true;
			this.addText = new string[] {addTitle, addHelp, addExtra};
			this.isRemove = true;
			this.removeText = new string[] {removeTitle, removeHelp, removeExtra};
		}

		/// <summary>
		/// An array with add and remove buttons and a label before each element (none if null).
		/// </summary>
		public ORKEditorArrayAttribute(bool isVisible, string labelText, string addTitle, string addHelp, string addExtra,
			string removeTitle, string removeHelp, string removeExtra) :
			this(isVisible, addTitle, addHelp, addExtra, removeTitle, removeHelp, removeExtra)
		{
			this.labelText = labelText != null ? labelText : "";
		}
	}
}
