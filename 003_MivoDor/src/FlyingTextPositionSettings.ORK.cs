/*
 * Creates a "_FlyingText" game object at an offset from a combatant or other game object, choosing
 * among the configured offset positions either at random or in sequence. Sequence state lives in a
 * FlyingTextPositionIndex. The GameObject overload keeps one lazily created index on these
 * settings, while the Combatant overload asks the combatant's UI for an index tied to these
 * settings. GetPosition advances or resets that index, localSpace turns the chosen offset into a
 * world position, and the object is optionally parented to the resolved child.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;
using System;

namespace MivoDor
{
	/// <summary>
	/// Flying text position index.
	/// </summary>
	public class FlyingTextPositionIndex
	{
		/// <summary>
		/// Next entry of the position array to use; it can equal the array length after the last
		/// entry and is reset on the following call.
		/// </summary>
		public int index = 0;
		/// <summary>
		/// Realtime deadline for continuing the sequence, set to now plus resetOrderTime on every
		/// ordered pick.
		/// </summary>
		public float lastTime = 0.0f;
	}

	/// <summary>
	/// Flying text position settings.
	/// </summary>
	public class FlyingTextPositionSettings : BaseData
	{
		/// <summary>
		/// Created only by the GameObject overload when ordering is on, and then shared by every
		/// text created through that overload; the Combatant overload falls back to it when it gets
		/// no per-combatant index.
		/// </summary>
		FlyingTextPositionIndex positionIndex;

		[ORKEditorHelp("Mount Text", "The text will be mounted to the combatant they belong to (i.e. they'll follow the combatant if it moves).", "")]
		public bool mountText = false;

		[ORKEditorHelp("Use Child", "The position of a child of the combatant game object is used when displaying the text.\nUse / to separate child game objects, e.g. Path/to/Child.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string posChild = "";

		public LocalSpace localSpace = new LocalSpace(false);

		[ORKEditorHelp("Use In Order", "Use the added positions in the order they're added.\nIf disabled, a randomly selected position will be used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool usePositionOrder = false;


		[ORKEditorHelp("Reset Order", "Optionally reset the position order after a defined amount of time.", "")]
		[ORKEditorLayout("usePositionOrder", true)]
		public bool resetOrder = false;

		[ORKEditorHelp("Reset After (s)", "The time in seconds after which the position will reset to using the 1st position.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("resetOrder", true, endCheckGroup = true, endGroups = 2)]
		[ORKEditorLimit(0.0f, false)]
		public float resetOrderTime = 0.5f;


		[ORKEditorArray(false, "Add Position", "Adds a new position.", "", "Remove", "Removes this position.", "", isMove = true, isCopy = true, noRemoveCount = 1,
			foldout = true, foldoutText = new string[]{"Position", "Define the base and random offset of this position.", ""})]
		public FlyingTextPosition[] position = new FlyingTextPosition[]{
			new FlyingTextPosition()
		};



		public FlyingTextPositionSettings() : base()
		{

		}



		/// <summary>
		/// Base data loads first; a "baseOffset" float array found in the data is then fed into the
		/// first position entry.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			//2.4 settings data
			if (data.ContainsArray<float>("baseOffset"))
			{
				this.position[0].SetData(data);
			}

			//2.4 space
			this.localSpace.Upgrade(data);
		}

		/// <summary>
		/// With ordering off, usedIndex is never read, so a null index is accepted on that branch.
		/// </summary>
		private Vector3 GetPosition(FlyingTextPositionIndex usedIndex)
		{
			if (this.position.Length > 0)
			{
				if (this.usePositionOrder)
				{
					// Example with three positions: calls return entries 0, 1 and 2, then index 3
					// is out of range and restarts at 0; with resetOrder and a 0.5 s reset time, a
					// call more than 0.5 s after the previous one also restarts at 0.
					if (usedIndex.index >= this.position.Length || 
						(this.resetOrder && usedIndex.lastTime < Time.realtimeSinceStartup))
					{
						usedIndex.index = 0;
					}
					usedIndex.lastTime = Time.realtimeSinceStartup + this.resetOrderTime;

					// Post-increment returns the current entry and leaves the index pointing at
					// the next one.
					return this.position[usedIndex.index++].Position;
				}
				else
				{
					return this.position[UnityWrapper.Range(0, this.position.Length)].Position;
				}
			}
			// An empty position array yields a zero offset.
			return Vector3.zero;
		}

		/// <summary>
		/// Creates the flying text game object.
		/// </summary>
		/// <returns>The flying text.</returns>
		/// <param name="gameObject">Game object.</param>
		public FlyingText CreateFlyingText(GameObject gameObject)
		{
			GameObject fTextGO = new GameObject("_FlyingText");

			// posChild is a slash-separated child path below the given object, and that child
			// serves both as the offset origin and as the mount parent.
			Transform parent = TransformHelper.GetChild(this.posChild, gameObject.transform);

			if (this.usePositionOrder && this.positionIndex == null)
			{
				this.positionIndex = new FlyingTextPositionIndex();
			}

			// The world position is set before parenting, and SetParent keeps world position by
			// default, so a mounted text starts at the same spot.
			fTextGO.transform.position = this.localSpace.GetOffsetPosition(parent, this.GetPosition(this.positionIndex));

			if (this.mountText)
			{
				fTextGO.transform.SetParent(parent);
			}

			return fTextGO.AddComponent<FlyingText>();
		}

		/// <summary>
		/// Creates the flying text game object.
		/// </summary>
		/// <returns>The flying text.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="targetObject">Target object.</param>
		public FlyingText CreateFlyingText(Combatant combatant, GameObject targetObject)
		{
			GameObject fTextGO = new GameObject("_FlyingText");

			// An explicit target object takes precedence over the combatant's own game object.
			Transform parent = TransformHelper.GetChild(this.posChild, targetObject != null ? targetObject.transform : combatant.GameObject.transform);

			FlyingTextPositionIndex usedIndex = null;
			if (this.usePositionOrder)
			{
				// A per-combatant index lets each combatant cycle through the positions
				// independently.
				usedIndex = combatant.UI.GetFlyingTextPositionIndex(this);
			}

			fTextGO.transform.position = this.localSpace.GetOffsetPosition(parent, this.GetPosition(usedIndex != null ? usedIndex : this.positionIndex));

			if (this.mountText)
			{
				fTextGO.transform.SetParent(parent);
			}

			return fTextGO.AddComponent<FlyingText>();
		}
	}
}
