/*
 * Event step that spawns configured item, equipment or money drops at scene objects resolved from
 * its object setting. In center mode each drop entry is placed once at the combined center
 * position and rotation of the objects; otherwise each drop entry is placed at each non-null
 * object separately. Rotation follows ORK.InventorySettings.dropUseRotation, and the despawn time
 * is evaluated once per execution and shared by all drops.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Drop Items", "Drops items, equipment or money at the position of an object.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
	public class DropItemsStep : BaseEventStep
	{
		public EventObjectSetting onObject = new EventObjectSetting();

		[ORKEditorHelp("At Center", "The items are dropped at the center position of all " +
					   "selected objects (e.g. when using all spawned prefabs).\n" +
					   "If disabled, the items will be dropped at the position of every object (the chance is calculated on each position separately).", "")]
		public bool center = false;

		[ORKEditorInfo("Despawn Time (s)", "The time in seconds until the drops are despawned.", "", endFoldout=true)]
		[ORKEditorLayout("despawn", true, endCheckGroup=true, autoInit=true)]
		public EventFloat despawnTime;
		[ORKEditorHelp("Despawn Drops", "Automatically despawn the dropped items " +
					   "after a defined time.\n" +
					   "Despawned drops will be removed forever.", "")]
		[ORKEditorInfo(separator=true)]
		public bool despawn = false;

		[ORKEditorInfo(separator=true, labelText="Drop Items")]
		[ORKEditorArray(false, "Add Item", "Adds an item to the list.", "",
			"Remove", "Removes this item from the list.", "",
			noRemoveCount=1, isCopy=true, isMove=true,
			foldout=true, foldoutText=new string[] {"Item", "Define the item.", ""})]
		public EventItemGain[] item = new EventItemGain[1]{ new EventItemGain() };

		public DropItemsStep()
		{
		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<GameObject> objectList = this.onObject.GetObject(baseEvent);

			// -1 is passed to Drop when despawning is off; when on, the EventFloat is evaluated
			// once here, so every drop of this execution gets the same time.
			float despawnTime = this.despawn ? this.despawnTime.GetValue(baseEvent) : -1f;

			// center
			if(this.center)
			{
				// With an empty object list nothing is dropped in center mode, since there is no
				// center to compute.
				if(objectList.Count > 0)
				{
					Vector3 pos = Vector3.zero;
					Vector3 rot = Vector3.zero;

					TransformHelper.GetCenterPosRot(objectList, ref pos, ref rot);

					// no rotation
					if(ORK.InventorySettings.dropUseRotation == false)
					{
						rot = Vector3.zero;
					}

					for(int i=0; i<this.item.Length; i++)
					{
						this.item[i].Drop(baseEvent, true, pos, rot, despawnTime);
					}
				}
			}
			else // / center
			{
				// Example: 3 objects and 2 entries give 6 Drop calls, each at its own object's
				// position and, if enabled, its rotation.
				for(int i=0; i<objectList.Count; i++)
				{
					if(objectList[i] != null)
					{
						for(int j=0; j<this.item.Length; j++)
						{
							this.item[j].Drop(baseEvent, true,
								objectList[i].transform.position,
								ORK.InventorySettings.dropUseRotation
								? objectList[i].transform.eulerAngles : Vector3.zero,
								despawnTime);
						}
					}
				}
			}

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder(
				this.onObject.GetInfoText());
			text.Append(": ");

			// Entries are joined with ", " after the object info and a colon, e.g. "<objects>:
			// <item0>, <item1>".
			for(int i=0; i<this.item.Length; i++)
			{
				if(i > 0)
				{
					text.Append(", ");
				}
				this.item[i].GetInfoText(text);
			}

			return(text.ToString());
		}
	}
}
