/*
 * Abstract base for loot dialogue settings; subclasses define how gains are collected and how the
 * dialogue closes, and the type namespace is "UI.".
 */
using MivoDor;

namespace MivoDor.UI
{
	public abstract class BaseLootDialogueSettings : BaseTypeData
	{
		public abstract void CollectGains(bool collectLoot, bool collectExp, bool showGains, float autoClose, 
		                                  bool autoCloseControlable, bool useItemBox, bool itemBoxAddType,
		                                  string itemBoxID, Events.BaseEvent baseEvent, int next);
		
		public abstract void Close();
		
		protected override string GetTypeNamespace()
		{
			return "UI.";
		}
	}
}
