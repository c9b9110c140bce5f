using System;

namespace MivoDor
{
	/// <summary>
	/// How the editor shows a field: foldouts, labels, separators, popups and the kind of input.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class ORKEditorInfoAttribute : Attribute
	{
		/// <summary>
		/// Triples of title, help text and extra text; each triple begins a foldout.
		/// </summary>
		public string[] foldoutText = new string[0];

		/// <summary>
		/// True if the field begins one or more foldouts.
		/// </summary>
		public bool beginFoldout = false;

		/// <summary>
		/// The open state of new foldouts.
		/// </summary>
		public bool foldoutDefault = true;

		/// <summary>
		/// True if the field ends foldouts.
		/// </summary>
		public bool endFoldout = false;

		/// <summary>
		/// The number of foldouts the field ends.
		/// </summary>
		public int endFolds = 1;

		/// <summary>
		/// Hides the field in the editor.
		/// </summary>
		public bool hide = false;

		/// <summary>
		/// Adds a separator before the field.
		/// </summary>
		public bool separator = false;

		/// <summary>
		/// Indents the field.
		/// </summary>
		public bool indent = false;

		/// <summary>
		/// A bold label shown before the field.
		/// </summary>
		public string labelText = "";

		/// <summary>
		/// Labels shown before the field.
		/// </summary>
		public string[] label = null;

		/// <summary>
		/// A warning shown before the field.
		/// </summary>
		public string warning = "";

		/// <summary>
		/// Begins a box before the field.
		/// </summary>
		public bool beginBox = false;

		/// <summary>
		/// Ends a box after the field.
		/// </summary>
		public bool endBox = false;

		/// <summary>
		/// Editor callback called before the field.
		/// </summary>
		public string callbackBefore = "";

		/// <summary>
		/// Editor callback called after the field.
		/// </summary>
		public string callbackAfter = "";

		/// <summary>
		/// Editor callback called with the instance.
		/// </summary>
		public string instanceCallback = "";

		/// <summary>
		/// The int field is a popup of the data type.
		/// </summary>
		public bool isPopup = false;

		/// <summary>
		/// The data type of the popup.
		/// </summary>
		public ORKDataType popupType = ORKDataType.None;

		/// <summary>
		/// The popup lists only entries whose item field matches the item field value.
		/// </summary>
		public bool isLimitedPopup = false;

		/// <summary>
		/// The field of the instance (or of the listed data) used to filter or type the popup.
		/// </summary>
		public string itemFieldName = "";

		/// <summary>
		/// The value the item field is checked against.
		/// </summary>
		public object itemFieldValue = null;

		/// <summary>
		/// True keeps entries that match the item field value, false keeps the others.
		/// </summary>
		public bool fieldCheck = true;

		/// <summary>
		/// The field of the instance holding the ID that filters the popup.
		/// </summary>
		public string idFieldName = "";

		/// <summary>
		/// No automatic add for defence attribute popups in arrays.
		/// </summary>
		public bool noAutoAdd = false;

		/// <summary>
		/// The int field is a popup of the editor's tab popup list.
		/// </summary>
		public bool isTabPopup = false;

		/// <summary>
		/// The ID of the tab popup list.
		/// </summary>
		public int tabPopupID = 0;

		/// <summary>
		/// The int field is a layer field.
		/// </summary>
		public bool isLayerField = false;

		/// <summary>
		/// The string field is a text area.
		/// </summary>
		public bool isTextArea = false;

		/// <summary>
		/// The kind of text area.
		/// </summary>
		public int textAreaType = 0;

		/// <summary>
		/// The string field is a variable key field.
		/// </summary>
		public bool isVariableField = false;

		/// <summary>
		/// The base type of the settings the string field selects.
		/// </summary>
		public Type settingBaseType = null;

		/// <summary>
		/// The field set up after a new setting was selected.
		/// </summary>
		public string settingAutoSetup = "";

		/// <summary>
		/// Shows the enum as a toolbar.
		/// </summary>
		public bool isEnumToolbar = false;

		/// <summary>
		/// The width of the toolbar.
		/// </summary>
		public float toolbarWidth = 0;

		/// <summary>
		/// Expands the field to the available width.
		/// </summary>
		public bool expandWidth = false;

		/// <summary>
		/// Sets the field width.
		/// </summary>
		public bool setWidth = false;

		/// <summary>
		/// The width of the field.
		/// </summary>
		public int fieldWidth = 0;

		/// <summary>
		/// Hides the name of the field.
		/// </summary>
		public bool hideName = false;

		private ORKDataType fieldDataType = ORKDataType.None;

		private ORKDataType fieldTypeOverwrite = ORKDataType.None;

		/// <summary>
		/// The data type the field's data belongs to: an ID field without a popup type shows a
		/// popup of it.
		/// </summary>
		public ORKDataType dataType
		{
			get { return this.fieldDataType; }
			set
			{
				this.fieldDataType = value;
				if(ORKDataType.None == this.popupType && ORKDataType.None != value)
				{
					this.popupType = value;
					this.isPopup = true;
				}
			}
		}

		/// <summary>
		/// The data type used instead of the field's own: the popup shows it.
		/// </summary>
		public ORKDataType typeOverwrite
		{
			get { return this.fieldTypeOverwrite; }
			set
			{
				this.fieldTypeOverwrite = value;
				this.popupType = value;
				this.isPopup = ORKDataType.None != value;
			}
		}

		/// <summary>
		/// The variable type of the field.
		/// </summary>
		public VariableType variableType;

		/// <summary>
		/// The title of a foldout the field begins (as the first foldout text).
		/// </summary>
		public string title = "";

		/// <summary>
		/// The help text of the foldout begun with the title.
		/// </summary>
		public string description = "";

		/// <summary>
		/// The extra text of the foldout begun with the title.
		/// </summary>
		public string defaultText = "";

		/// <summary>
		/// Text of the field.
		/// </summary>
		public string text = "";

		/// <summary>
		/// Path of the texture shown for the class.
		/// </summary>
		public string texturePath = "";

		/// <summary>
		/// The class only holds data.
		/// </summary>
		public bool isDataOnly = false;

		/// <summary>
		/// The class is not registered for selection.
		/// </summary>
		public bool isUnregistered = false;

		/// <summary>
		/// Collapses the children of the field.
		/// </summary>
		public bool collapseChildren = true;

		/// <summary>
		/// Default editor information.
		/// </summary>
		public ORKEditorInfoAttribute()
		{
		}

		/// <summary>
		/// Begins foldouts: triples of title, help text and extra text.
		/// </summary>
		public ORKEditorInfoAttribute(params string[] foldoutText)
		{
			this.beginFoldout = true;
			this.foldoutText = foldoutText;
		}

		/// <summary>
		/// Begins a foldout with a title and help text.
		/// </summary>
		public ORKEditorInfoAttribute(string title, string help)
		{
			this.beginFoldout = true;
			this.foldoutText = new string[] {title, help, ""};
		}

		/// <summary>
		/// Begins a foldout and shows the int field as a popup of the data type.
		/// </summary>
		public ORKEditorInfoAttribute(string title, string help, string extra, ORKDataType popupType)
		{
			this.beginFoldout = true;
			this.foldoutText = new string[] {title, help, extra};
			this.isPopup = true;
			this.popupType = popupType;
		}

		/// <summary>
		/// Shows the int field as a popup of the data type.
		/// </summary>
		public ORKEditorInfoAttribute(ORKDataType popupType)
		{
			this.isPopup = true;
			this.popupType = popupType;
		}

		/// <summary>
		/// Shows the int field as a popup of the data type, limited to the entries whose item field
		/// equals (fieldCheck true) or differs from (false) the item field value.
		/// </summary>
		public ORKEditorInfoAttribute(ORKDataType popupType, string itemFieldName, object itemFieldValue, bool fieldCheck)
		{
			this.isLimitedPopup = true;
			this.popupType = popupType;
			this.itemFieldName = itemFieldName;
			this.itemFieldValue = itemFieldValue;
			this.fieldCheck = fieldCheck;
		}

		/// <summary>
		/// The data type (same as dataType).
		/// </summary>
		public ORKDataType DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}

		/// <summary>
		/// The data type (same as dataType).
		/// </summary>
		public ORKDataType type
		{
			get { return this.dataType; }
			set { this.dataType = value; }
		}
	}
}
