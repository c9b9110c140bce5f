using System;
using UnityEngine;

namespace MivoDor
{
	
	/// <summary>
	/// Attack sub attribute.
	/// </summary>
	public class AttackSubAttribute : BaseData, IContent, IContentSimple
	{
		/// <summary>
		/// One entry per language at creation time; GetName and the other getters index this with
		/// ORK.Game.Language, so the array must cover every language.
		/// </summary>
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public LanguageContent[] languageInfo = ArrayHelper.CreateArray<LanguageContent>(ORK.Languages.Count);
		
		/// <summary>
		/// The start value.
		/// </summary>
		[ORKEditorHelpAttribute("Start Value", 
		                        "The start value of this sub-attribute.\nCan be overridden by classes and combatants.", "")]
		[ORKEditorInfo (separator = true, labelText = "Value Settings")]
		public float startValue = 100;

		/// <summary>
		/// The own immunity flying text.
		/// </summary>
		[ORKEditorHelpAttribute ("Own Flying Text",
		                         "Override the attack attribute's immunity flying text.", "")]
		[ORKEditorInfo ("Immunity Flying Text",
		                "The flying text is displayed when a combatant is immunte to damage due to this attribute being 0 (target's attribute value).", "")]
		public bool ownImmunityFlyingText = false;

		/// <summary>
		/// The two color IDs below are only shown while this is on; the second one closes that
		/// layout group.
		/// </summary>
		[ORKEditorHelpAttribute ("Own Refresh Colors",
		                         "This attribute overrides the text colors of refresh flying texts.", "")]
		[ORKEditorInfo ("Flying Text Colors",
		                "Attributes can optionally override the text colors of damage/refresh flying texts for status values.", "")]
		public bool ownRefreshColors = false;

		[ORKEditorHelpAttribute("Text Color",  
		                        "The color used for the text.", "")]
		[ORKEditorLayout("ownRefreshColors", true)]
		public int refreshColorID = 0;
		
		[ORKEditorHelpAttribute("Shadow Color", 
		                        "The color used for the text shadow/outline.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public int refreshShadowColorID = 1;
		
		/// <summary>
		/// Same pattern as the refresh colors; damageShadowColorID closes this group.
		/// </summary>
		[ORKEditorHelpAttribute ("Own Damage Colors",
		                         "This attribute overrides the text colors of damage flying texts.", "")]
		[ORKEditorInfo (separator = true)]
		public bool ownDamageColors = false;

		[ORKEditorHelpAttribute ("Text Color",
		                         "The color used for the text.", "")]
		[ORKEditorLayout("ownDamageColors", true)]
		public int damageColorID = 0;
		
		[ORKEditorHelpAttribute ("Shadow Color",
		                         "The color used for the text shadow/outline.", "")]
		[ORKEditorLayout (endCheckGroup = true)]
		public int damageShadowColorID = 1;
		
		/// <summary>
		/// With autoInit, the editor creates this array when ownImmunityFlyingText is turned on.
		/// Until then it may be null, since it has no initializer.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text", "Add flying text settings.", "", 
		                "Remove", "Remove this flying text settings.", "", 
		                isCopy = true, isMove = true, foldout = true, 
		                foldoutText = new string[]{ "Flying Text", 
				"Define the flying texts that will be displayed and for which group they're used.", ""})]
		[ORKEditorLayout("ownImmunityFlyingText", true, 
		                 endCheckGroup = true, autoInit = true)]
		public FlyingTextGroup<FlyingTextSettings>[] immunityFlyingText;

		/// <summary>
		/// Set through SetSubIDs on the owning attack attribute: realID is this sub-attribute's
		/// index and baseID is that attribute's index.
		/// </summary>
		private int realID = 0;
		private int baseID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttackSubAttribute"/> class.
		/// </summary>
		public AttackSubAttribute()
		{}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttackSubAttribute"/> class.
		/// </summary>
		/// <param name="name">The name of the sub-attribute.</param>
		public AttackSubAttribute (string name)
		{
			// Each language starts with the same given name, so a new sub-attribute has a readable
			// name in every language.
			this.languageInfo = new LanguageContent[ORK.Languages.Count];
			for(int i=0; i<this.languageInfo.Length; i++)
			{
				this.languageInfo[i] = new LanguageContent(name);
			}
		}
		
		/// <summary>
		/// Sets the BaseData with the given data.
		/// </summary>
		/// <param name="data">DataObject.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// An older bool key, where present, sets ownImmunityFlyingText; a value loaded by
			// base.SetData is overwritten.
			if(data.Contains<bool>("ownImmunityNotification"))
			{
				data.Get("ownImmunityNotification", ref this.ownImmunityFlyingText);
			}
			// The single stored entry is only turned into an array when the sub-attribute uses its
			// own texts; otherwise it is ignored.
			if(this.ownImmunityFlyingText && data.Contains<DataObject>("immunityTextSettings"))
			{
				this.immunityFlyingText = new FlyingTextGroup<FlyingTextSettings>[1];
				this.immunityFlyingText[0] = new FlyingTextGroup<FlyingTextSettings>();
				this.immunityFlyingText[0].settings.SetData(
					data.GetFile("immunityTextSettings"));
			}
		}
		
		/// <summary>
		/// Gets or sets the ID of this element.
		/// </summary>
		/// <value>The ID.</value>
		public int ID
		{
			get{ return this.realID; }
			set{ this.realID = value; }
		}
		
		/// <summary>
		/// Gets or sets the type ID of this element.
		/// </summary>
		/// <value>The type ID.</value>
		public int TypeID
		{
			get{ return this.baseID; }
			set{ this.baseID = value; }
		}
		
		/// <summary>
		/// Gets the defining attribute type.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			// Looks up the parent attack attribute by TypeID, so this needs SetSubIDs to have run
			// first.
			return ORK.AttackAttributes.Get(this.baseID);
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.languageInfo[ORK.Game.Language].GetName();
		}
		
		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.languageInfo[ORK.Game.Language].GetShortName();
		}
		
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The discription.</returns>
		public string GetDescription()
		{
			return this.languageInfo[ORK.Game.Language].GetDescription();
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			// The code holds both indices, parent first, each followed by '#'.
			return TextCode.AttackAttributeSubIcon + this.baseID + "#"
				+ this.realID + "#";
		}
		
		/// <summary>
		/// Gets the texture.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.languageInfo[ORK.Game.Language].GetIcon();
		}
		
		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return this.languageInfo[ORK.Game.Language].GetContent();
		}
		
		public string GetInfo(Combatant c)
		{
			return "";
		}
	}
}
