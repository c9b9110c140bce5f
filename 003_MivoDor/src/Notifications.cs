namespace MivoDor
{
	using UnityEngine;

	/// <summary>
	/// Research-Item notification.
	/// </summary>
	public class ResearchItemNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchItemNotification"/> class.
		/// </summary>
		public ResearchItemNotification()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchItemNotification"/> class.
		/// </summary>
		/// <param name="name">Text.</param>
		public ResearchItemNotification(string name)
		{
			// Every language slot gets the same text. The array size is defined by
			// BaseNotification.
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}

		/// <summary>
		/// Show the specified notification and for the user and item in question.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="item">Item</param>
		public void Show(Combatant user, ResearchItem item)
		{
			// Sound plays whenever the item is not null, even when the notification box itself is
			// hidden.
			if(item != null)
			{
				//play sound
				this.PlayAudio();

				//show notifaction continue
				if(this.show == true)
				{
					//get content data
					IContentSimple typeContent = item.GetTypeContent();
					// ResearchTree is read without a null check, so the item must belong to a
					// tree.
					IContentSimple treeTypeContent = item.ResearchTree.GetTypeContent();
					
					//create and add notification
					ORK.GUI.AddNotification(
						NotificationKeys.Inventory,
						this.CreateBox(
							this.GetText(this.text[ORK.Game.Language], user, item, typeContent, treeTypeContent),
							this.useTitle == true ? this.GetText(this.title[ORK.Game.Language], user, item,
									typeContent, treeTypeContent) : "",
							this.showPortrait == true ? item.Setting.GetPortrait(this.portraitTypeID) : null, null,
							Vector2.zero),
						ORK.InventorySettings.notifications.queue
					);
				}
			}
		}
		
		/// <summary>
		/// Gets the formatted text with the specified parameters.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		/// <param name="user">User.</param>
		/// <param name="item">Item.</param>
		private string GetText(string text, Combatant user, ResearchItem item, IContentSimple typeContent,
		                       IContentSimple treeTypeContent)
		{
			//=== wildcards used for the research-item type
			//%tn - type name
			//%tsn - type short name
			//%td - type description
			//%ti - type icon text
			if(typeContent != null)
			{
				// Type wildcards are replaced first, because %tn and %tsn would otherwise be
				// consumed by the later %n and %sn replacements. Research-tree type wildcards
				// (%rtn and the rest) must also come before %rn and %n.
				text = text.Replace("%tn", typeContent.GetName())
					.Replace("%tsn", typeContent.GetShortName())
					.Replace("%td", typeContent.GetDescription())
					.Replace("%ti", typeContent.GetIconTextCode());
			}
			else
			{
				// Without type content the type wildcards become empty text rather than staying in
				// the string.
				text = text.Replace("%tn", "")
					.Replace("%tsn", "")
					.Replace("%td", "")
					.Replace("%ti", "");
			}
			
			//=== wildcards used for the research-tree type
			//%rtn - research-tree type name
			//%rtsn - research-tree type short name
			//%rtd - research-tree type description
			//%rti - research-tree type icon text
			if(treeTypeContent != null)
			{
				// Replaced before the research-tree and item wildcards, which match inside these
				// longer codes.
				text = text.Replace("%rtn", treeTypeContent.GetName())
					.Replace("%rtsn", treeTypeContent.GetShortName())
					.Replace("%rtd", treeTypeContent.GetDescription())
					.Replace("%rti", treeTypeContent.GetIconTextCode());
			}
			else
			{
				text = text.Replace("%rtn", "")
					.Replace("%rtsn", "")
					.Replace("%rtd", "")
					.Replace("%rti", "");
			}

			//=== wildcards used for the research-item
			//%n - research-item name
			//%sn - research-item short name
			//%d - research-item description
			//%i - research-item icon text
			//%rn - research-tree name
			//%rsn - research-tree short name
			//%rd - research-tree description
			//%ri - research-tree icon text
			//%un - name of the user
			//%usn - short name of the user
			//%ud - description of the user
			//%ui - icon text of the user
			//%pm2 - duration time value with 2 digits after the dot
			//%pm1 - duration time value with 1 digit after the dot
			//%pm - duration time value rounded
			//%p2 - current progress value with 2 digits after the dot
			//%p1 - current progress value with 1 digit after the dot
			//%p - current progress value rounded
			//%cm - research times limit
			//%c - research count
			return text.Replace("%n", item.GetName())
				.Replace("%sn", item.GetShortName())
				.Replace("%d", item.GetDescription())
				.Replace("%i", item.GetIconTextCode())
				.Replace("%rn", item.ResearchTree.GetName())
				.Replace("%rsn", item.ResearchTree.GetShortName())
				.Replace("%rd", item.ResearchTree.GetDescription())
				.Replace("%ri", item.ResearchTree.GetIconTextCode())
				.Replace("%un", user.GetName())
				.Replace("%usn", user.GetShortName())
				.Replace("%ud", user.GetDescription())
				.Replace("%ui", user.GetIconTextCode())
				.Replace("%pm2", item.DurationValue.ToString("0.00"))
				.Replace("%pm1", item.DurationValue.ToString("0.0"))
				.Replace("%pm", item.DurationValue.ToString("0"))
				.Replace("%p2", item.ProgressValue.ToString("0.00"))
				.Replace("%p1", item.ProgressValue.ToString("0.0"))
				.Replace("%p", item.ProgressValue.ToString("0"))
				.Replace("%cm", item.Setting.IsResearchTimeLimited == true ? 
				         	ORK.TextDisplaySettings.numberFormatting.FormatInt(item.Setting.ResearchTimes) : "")
				.Replace("%c", ORK.TextDisplaySettings.numberFormatting.FormatInt(item.ResearchCount));
		}
	}

	/// <summary>
	/// Research-Tree notification.
	/// </summary>
	public class ResearchTreeNotification : BaseNotification
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTreeNotification"/> class.
		/// </summary>
		public ResearchTreeNotification()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTreeNotification"/> class.
		/// </summary>
		/// <param name="name">Text.</param>
		public ResearchTreeNotification(string name)
		{
			// Fills every language slot with the same text.
			for(int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}
		
		/// <summary>
		/// Show the specified notification and for the user and research-tree in question.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="tree">Research-Tree.</param>
		public void Show(Combatant user, ResearchTree tree)
		{
			if(tree != null)
			{
				//play sound
				this.PlayAudio();
				
				//show notifaction continue
				if(this.show == true)
				{
					//get content data
					IContentSimple typeContent = tree.GetTypeContent();
					
					//create and add notification
					ORK.GUI.AddNotification(
						NotificationKeys.Inventory,
						this.CreateBox(
							this.GetText(this.text[ORK.Game.Language], user, tree, typeContent),
							this.useTitle == true ? this.GetText(this.title[ORK.Game.Language], user, tree, typeContent)
							: "",
							this.showPortrait == true ? tree.Setting.GetPortrait(this.portraitTypeID) : null, null,
							Vector2.zero),
						ORK.InventorySettings.notifications.queue
						);
				}
			}
		}
		
		/// <summary>
		/// Gets the formatted text with the specified parameters.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		/// <param name="user">User.</param>
		/// <param name="tree">Research-Tree.</param>
		private string GetText(string text, Combatant user, ResearchTree tree, IContentSimple typeContent)
		{	
			// typeContent is used without a null check, unlike the research-item notification. The
			// tree's type content must exist. %n before %tn is safe because %tn contains no "%n".
			return text.Replace("%n", tree.GetName())
				.Replace("%sn", tree.GetShortName())
				.Replace("%d", tree.GetDescription())
				.Replace("%i", tree.GetIconTextCode())
				.Replace("%tn", typeContent.GetName())
				.Replace("%tsn", typeContent.GetShortName())
				.Replace("%td", typeContent.GetDescription())
				.Replace("%ti", typeContent.GetIconTextCode())
				.Replace("%un", user.GetName())
				.Replace("%usn", user.GetShortName())
				.Replace("%ud", user.GetDescription())
				.Replace("%ui", user.GetIconTextCode());
		}
	}
}
