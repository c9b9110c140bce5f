using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Base class for HUD setting types.
	/// </summary>
	public abstract class BaseHUDSetting : BaseTypeData
	{
		/// <returns><c>true</c>, if the specified type is equal to this object type, <c>false</c> otherwise.</returns>
		/// <param name="type">Type.</param>
		public abstract bool IsType(HUDType type);
		
		
		/// <summary>
		/// Gets the namespace to prefix the type name with.
		/// </summary>
		/// <returns>The type namespace.</returns>
		protected override string GetTypeNamespace()
		{
			// Type names of HUD settings are looked up with this prefix, so subclasses must live
			// under the matching namespace.
			return "UI.";
		}
		
		/// <returns>The settings title.</returns>
		/// <param name="content">Content.</param>
		public abstract string GetTitle(IContentSimple content);
		
		
		/// <returns><c>true</c> if this is an individual hud, <c>false</c> otherwise.</returns>
		public virtual bool IsIndividual
		{
			get
			{
				return false;
			}
		}
		
		
		/// <returns>Returns the layout of the HUD.</returns>
		public virtual GUIBaseLayout GetLayout()
		{
			// Null means the HUD defines no layout of its own; subclasses that have one override
			// this.
			return null;
		}
		
		
		/// <returns>Creates a new HUD instance.</returns>
		/// <param name="settings">Settings.</param>
		public virtual HUDInstance CreateInstance(HUDSetting settings)
		{
			// Subclasses override this when their HUD needs its own instance type with extra
			// state.
			return new HUDInstance(settings);
		}
		
		/// <returns><c>true</c> if the HUD instance is visible, <c>false</c> otherwise.</returns>
		public abstract bool IsVisible(HUDInstance instance);
		
		/// <returns>The content of the HUD.</returns>
		public abstract GUIBoxContent CreateContent(HUDSetting hud);
		
		/// <returns><c>true</c>, if hide HUD should be hidden when empty, <c>false</c> otherwise.</returns>
		public virtual bool HideEmptyHUD()
		{
			// By default a HUD stays visible even when it has no content.
			return false;
		}
	}
}
