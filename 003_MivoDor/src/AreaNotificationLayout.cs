/*
 * Shows the notification for an area. The notification's audio plays first; then, if showing is
 * on, a box is queued with ORK.GUI whose text and title have their placeholders filled from the
 * area and its area type.
 */
using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class AreaNotificationLayout : BaseNotification
	{
		public AreaNotificationLayout()
		{}

		public void Show(Area area)
		{
			// A null area neither plays audio nor shows anything.
			if (area != null)
			{
				this.PlayAudio();
				// The audio has already played above, so a layout with show off still plays its
				// sound.
				if (this.show == true)
				{
					AreaType t = ORK.AreaTypes.Get(area.typeID);

					// Placeholders are filled for the current language: %n, %d and %i from the
					// area, and %tn, %td and %ti from its type. The title is empty unless useTitle
					// is on, and the portrait is null unless showPortrait is on.
					ORK.GUI.AddNotification(NotificationKeys.Area,
					                        this.CreateBox(this.text[ORK.Game.Language].Replace("%n", area.GetName()).Replace("%d", area.GetDescription()).Replace("%i", area.GetIconTextCode())
					               .Replace("%tn", t.GetName()).Replace("%td", t.GetDescription()).Replace("%ti", t.GetIconTextCode()),
					                 			this.useTitle == true ? this.title[ORK.Game.Language].Replace("%n", area.GetName()).Replace("%d", area.GetDescription()).Replace("%i", area.GetIconTextCode())
					                         .Replace("%tn", t.GetName()).Replace("%td", t.GetDescription()).Replace("%ti", t.GetIconTextCode()) : "",
					                         	this.showPortrait == true ? area.GetPortrait(this.portraitTypeID) : null,
					                        	null, Vector2.zero),
					                        ORK.GameSettings.queueAreaNotifications);
				}
			}
		}
	}
}
