using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Links a game object to a scene object of the project: the game object shows the scene
	/// object's name, description and icon (e.g. in tooltips and HUDs) while the conditions are valid.
	/// Own custom text codes are replaced in the scene object's texts.
	/// </summary>
	public class SceneObjectComponent : BaseConditionComponent, IContent, ICustomTextCodes
	{
		/// <summary>
		/// The scene object.
		/// </summary>
		public int sceneObjectID = 0;

		/// <summary>
		/// The custom text codes of the game object.
		/// </summary>
		public SceneObjectTextCode[] customTextCode = new SceneObjectTextCode[0];


		// in-game
		private bool cursorOver = false;


		/// <summary>
		/// Gets the scene object.
		/// </summary>
		private SceneObject SceneObject
		{
			get { return ORK.SceneObjects.Get(this.sceneObjectID); }
		}

		/// <summary>
		/// Gets the content of the game object (this component), or null if the conditions aren't valid.
		/// </summary>
		public IContent GetSceneObject()
		{
			return this.SceneObject != null && this.CheckConditions() ? this : null;
		}

		/// <summary>
		/// The scene object isn't shown in tooltips.
		/// </summary>
		public bool NoTooltip
		{
			get { return this.SceneObject == null || this.SceneObject.noTooltip; }
		}

		/// <summary>
		/// Called when the cursor enters the game object: shows the scene object's cursor change.
		/// </summary>
		public void CursorEnter()
		{
			this.cursorOver = true;
			CursorChange cursor = this.SceneObject != null ? this.SceneObject.Cursor : null;
			if(cursor != null && cursor.texture.StoredAsset != null)
			{
				cursor.Show();
			}
		}

		/// <summary>
		/// Called when the cursor leaves the game object: shows the default cursor again.
		/// </summary>
		public void CursorExit()
		{
			if(this.cursorOver)
			{
				this.cursorOver = false;
				ORK.Control.Cursor.ShowCursor(CursorType.Default);
			}
		}

		/// <summary>
		/// Shows the default cursor again if the cursor is over the game object.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.CursorExit();
		}


		#region Text codes
		/// <summary>
		/// Replaces the custom text codes of the game object and the scene object in a text.
		/// </summary>
		/// <param name="text">The text.</param>
		public void ReplaceCustomTextCodes(ref string text)
		{
			for(int i = 0; i < this.customTextCode.Length; i++)
			{
				this.customTextCode[i].Replace(ref text);
			}
			if(this.SceneObject != null)
			{
				this.SceneObject.ReplaceCustomTextCodes(ref text);
			}
		}

		/// <summary>
		/// Returns a text with the custom text codes of the game object and the scene object replaced.
		/// </summary>
		/// <param name="text">The text.</param>
		public string ReplaceCustomTextCodes(string text)
		{
			this.ReplaceCustomTextCodes(ref text);
			return text;
		}

		private string ReplaceTextCodes(string text)
		{
			text = this.ReplaceCustomTextCodes(text);
			if(this.SceneObject.useObjectVariableTextCodes)
			{
				text = TextHelper.ReplaceSpecials(text, this.GetObjectVariables());
			}
			return text;
		}
		#endregion


		#region IContent
		/// <summary>
		/// The ID of the scene object.
		/// </summary>
		public int ID
		{
			get { return this.sceneObjectID; }
		}

		/// <summary>
		/// The type of the scene object.
		/// </summary>
		public int TypeID
		{
			get { return this.SceneObject.TypeID; }
		}

		/// <summary>
		/// Gets the name of the scene object.
		/// </summary>
		public string GetName()
		{
			return this.ReplaceTextCodes(this.SceneObject.GetName());
		}

		/// <summary>
		/// Gets the short name of the scene object.
		/// </summary>
		public string GetShortName()
		{
			return this.ReplaceTextCodes(this.SceneObject.GetShortName());
		}

		/// <summary>
		/// Gets the description of the scene object.
		/// </summary>
		public string GetDescription()
		{
			return this.ReplaceTextCodes(this.SceneObject.GetDescription());
		}

		/// <summary>
		/// Gets the icon text code of the scene object.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.SceneObject.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon of the scene object.
		/// </summary>
		public Texture GetIcon()
		{
			return this.SceneObject.GetIcon();
		}

		/// <summary>
		/// Gets the content (name and icon) of the scene object.
		/// </summary>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the content of the scene object's type (with the game object's text codes).
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return new SceneObjectTypeWrapper(ORK.SceneObjectTypes.Get(this.SceneObject.TypeID), this);
		}

		/// <summary>
		/// Gets the info text of the scene object.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public string GetInfo(Combatant combatant)
		{
			return this.SceneObject.GetInfo(combatant);
		}
		#endregion
	}
}
