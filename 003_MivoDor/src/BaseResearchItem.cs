/*
 * Supplies the shared defaults for research items: content, icon and portrait lookups return empty
 * strings, null or -1 until a subclass overrides them, and each subclass must implement
 * ResearchFinished. GetPreview builds a status preview from a research setting's costs, and IsType
 * matches an item against the generic name of its runtime type.
 */
using UnityEngine;

namespace MivoDor
{
	public abstract class BaseResearchItem : BaseTypeData, IContent, IContentSimple, IPortraitContent
	{
		// show overrides in editor
		public virtual bool EditorShowOverrideContent
		{
			get
			{
				// show override content to allow changing texts
				return true;
			}
		}

		/// <summary>
		/// False here; QuestResearchItem overrides it to return true.
		/// </summary>
		public virtual bool ResearchOnce
		{
			get
			{
				return false;
			}
		}

		public abstract void ResearchFinished (Combatant combatant, ORKGameEvent eventAsset);
		
		/// <summary>
		/// Returns false by default, so an item starts out unfinished unless a subclass checks
		/// existing game state, as QuestResearchItem does with the player's quests.
		/// </summary>
		public virtual bool InitialFinishedCheck (Combatant combatant)
		{
			return false;
		}
		
		public virtual int ID
		{
			get{ return -1; }
		}
		
		public virtual int TypeID
		{
			get{ return -1; }
		}
		
		public virtual string GetName ()
		{
			return "";
		}
		
		public virtual string GetShortName ()
		{
			return "";
		}
		
		public virtual string GetDescription ()
		{
			return "";
		}
		
		public virtual string GetIconTextCode ()
		{
			return "";
		}

		public virtual Texture GetIcon ()
		{
			return null;
		}

		public virtual GUIContent GetContent ()
		{
			return null;
		}
		
		public virtual IContentSimple GetTypeContent ()
		{
			return null;
		}

		// get additional information
		public virtual string GetInfo (Combatant c)
		{
			return "";
		}

		public virtual IPortrait GetPortrait (int typeID)
		{
			return null;
		}
		
		public virtual string GetQuantityText ()
		{
			return "";
		}

		/// <summary>
		/// Returns null when the setting has no previewable costs. Otherwise the costs are written
		/// into a new preview, which is then combined with the combatant's status values and
		/// checked, in that order.
		/// </summary>
		public virtual StatusPreview GetPreview (ResearchItemSetting setting, Combatant combatant,
			PreviewSelection selectedPreview)
		{
			StatusPreview preview = null;
			
			if (setting.HasPreviewableCosts ())
			{	
				// preview status
				preview = new StatusPreview (combatant, selectedPreview);
				
				setting.GetCostPreview (combatant, preview);
				
				combatant.Status.PreviewCombinedStatusValues (preview);
				
				preview.statusValue.CheckValues ();
			}
			
			return preview;
		}

		public virtual string GetGenericTypeName ()
		{
			return ReflectionTypeHandler.GetGenericTypeName (this.GetType ());
		}

		/// <summary>
		/// Uses the runtime type, so a subclass matches its own generic type name and not the name
		/// of this base class.
		/// </summary>
		public override bool IsType (string type)
		{
			return this.GetGenericTypeName () == type;
		}
	}
}
