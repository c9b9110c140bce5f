namespace MivoDor
{
	using MivoDor.Behaviours;
    using UnityEngine;

	/// <summary>
	/// Wrapper class for implementing dynamic text codes.
	/// </summary>
	public class SceneObjectTypeWrapper : IContentSimple, ICustomTextCodes
	{
		/// <summary>
		/// The type provides the text and its own text codes; the component adds codes of the scene
		/// object it sits on.
		/// </summary>
		private SceneObjectType type;
		private SceneObjectComponent component;

		/// <summary>
		/// Initializes a new instance of the MivoDor.SceneObjectTypeWrapper class.
		/// </summary>
		/// <param name="type">SceneObjectType that information are requested from.</param>
		/// <param name="component">Component that uses the component.</param>
		public SceneObjectTypeWrapper(SceneObjectType type, SceneObjectComponent component)
		{
			this.type = type;
			this.component = component;
		}

		/// <summary>
		/// Gets the identifier of the SceneObjectType.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID
		{
			get
			{
				return this.type.ID;
			}
		}

		/// <summary>
		/// Gets the name of the SceneObjectType.
		/// </summary>
		/// <returns>Returns the name of the SceneObjectType.</returns>
		public string GetName()
		{
			if (this.type.useObjectVariableTextCodes)
			{
				// Component text codes are replaced first, so object variable codes that this
				// produces are filled in by the second pass.
				return TextHelper.ReplaceSpecials(this.component.ReplaceCustomTextCodes(this.type.GetName()), this.component != null ? ObjectVariablesComponent.GetInChildren(this.component.gameObject) : null);
			}
			// Without object variable text codes, only the component's codes are replaced.
			return this.component.ReplaceCustomTextCodes(this.type.GetName());
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>Returns the short name of the SceneObjectType.</returns>
		public string GetShortName()
		{
			if (this.type.useObjectVariableTextCodes)
			{
				return TextHelper.ReplaceSpecials(this.component.ReplaceCustomTextCodes(this.type.GetShortName()), this.component != null ? ObjectVariablesComponent.GetInChildren(this.component.gameObject) : null);
			}
			return this.component.ReplaceCustomTextCodes(this.type.GetShortName());
		}

		/// <summary>
		/// Gets the description of the SceneObjectType.
		/// </summary>
		/// <returns>Returns the description of the SceneObjectType.</returns>
		public string GetDescription()
		{
			if (this.type.useObjectVariableTextCodes)
			{
				return TextHelper.ReplaceSpecials(this.component.ReplaceCustomTextCodes(this.type.GetDescription()), this.component != null ? ObjectVariablesComponent.GetInChildren(this.component.gameObject) : null);
			}
			return this.component.ReplaceCustomTextCodes(this.type.GetDescription());
		}

		/// <summary>
		/// Gets the icon text codes.
		/// </summary>
		/// <returns>Returns the icon text code.</returns>
		public string GetIconTextCode()
		{
			// The icon text code is passed through without any text code replacement.
			return this.type.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>Returns the icon of the SceneObjectType.</returns>
		public Texture GetIcon()
		{
			return this.type.GetIcon();
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>Returns the GUIContent of the SceneObjectType.</returns>
		public GUIContent GetContent()
		{
			// Same two passes as GetName: component codes first, then object variables if enabled.
			GUIContent content = this.type.GetContent();
			content.text = this.component.ReplaceCustomTextCodes(content.text);
			if (this.type.useObjectVariableTextCodes)
			{
				content.text = TextHelper.ReplaceSpecials(content.text, this.component != null ? ObjectVariablesComponent.GetInChildren(this.component.gameObject) : null);
			}
			return content;
		}

		/// <summary>
		/// Replaces the custom text codes within the given text.
		/// </summary>
		/// <param name="text">Text to replace the text codes of.</param>
		public void ReplaceCustomTextCodes(ref string text)
		{
			// This forwards to the type, not the component, so only the type's own codes apply.
			type.ReplaceCustomTextCodes(ref text);
		}
	}
}
