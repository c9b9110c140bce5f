/*
 * Holds a teleport destination: one or more scene targets, variable conditions that decide whether
 * it is available, fade settings and portraits. Available checks the variable conditions. Use
 * hands the targets and fade settings to a SceneChanger on a new GameObject and starts it, so the
 * scene change itself runs in that component. Teleports are grouped by area types, so TypeID and
 * GetTypeContent refer to ORK.AreaTypes.
 */
using System;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor
{
	[Serializable]
	public class Teleport : BaseLanguageData, IContent, IContentSimple
	{
		public Teleport()
		{}
	
		public Teleport(string name) : base(name)
		{}
		
		[ORKEditorHelp("Area Type", "Select the area type of this teleport.\nArea types are used to separate different teleports in menus.", "")]
		public int typeID = 0;
		
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorArray(false, "Add Target Scene", "Adds a target scene to this teleport.\nIf a teleport has more than one target scene, one of the scenes is chosen at random.", "",
		                "Remove", "Removes the target scene.", "",
		                foldout = true, foldoutText = new string[] {"Target Scene", "Define the scene and position where to teleport to.", ""},
		                noRemoveCount = 1, isCopy = true, isMove = true)]
		public SceneTarget[] target = {new SceneTarget()};

		[ORKEditorInfo(
			"Variable Conditions",
			"A teleports availability can depend on certain game variables.\nThe variable conditions defined must be valid to list the teleport in teleport choice dialogues.",
			"", endFoldout = true)]
		public VariableCondition variables = new VariableCondition();

		[ORKEditorHelp("Fade Out", "The screen will fade out.", "")]
		[ORKEditorInfo("Screen Fade Out", "The screen can fade out before changing scenes.", "")]
		public bool useFadeOut = true;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useFadeOut", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings fadeOut = new FadeColorSettings(0.5f, 0.0f, 1.0f);
		
		[ORKEditorHelp("Fade In", "The screen will fade in.", "")]
		[ORKEditorInfo("Screen Fade In", "The screen can fade in after changing scenes.", "")]
		public bool useFadeIn = true;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useFadeIn", true, endCheckGroup = true, autoInit = true)]
		public FadeColorSettings fadeIn = new FadeColorSettings(0.5f, 1.0f, 0.0f);

		[ORKEditorInfo(
			"Portraits",
			"The teleport can display a portrait in menus when it's selected.",
			"",
			endFoldout = true)]
		[ORKEditorArray(
			false, "Add Portrait", "Adds a portrait.", "",
			"Remove", "Removes this portrait.", "",
			foldout = true, foldoutText = new string[] {"Portrait", "Define the portrait that will be used.", ""},
			isMove = true, isCopy = true)]
		public TypeImagePortrait[] portrait = new TypeImagePortrait[0];

		/// <summary>
		/// Teleports the player to this position.
		/// </summary>
		public void Use()
		{
			// Each call creates a new GameObject to carry the SceneChanger. The changer receives
			// this teleport's targets and fade settings before its event is started with a null
			// argument.
			SceneChanger schanger = new GameObject().AddComponent<SceneChanger>();
			if (schanger != null)
			{
				// The array itself is assigned, not a copy, so the changer and the teleport share
				// the same SceneTarget array.
				schanger.target = this.target;
				schanger.useFadeOut = this.useFadeOut;
				schanger.fadeOut = this.fadeOut;
				schanger.useFadeIn = this.useFadeIn;
				schanger.fadeIn = this.fadeIn;

				schanger.StartEvent(null);
			}
		}

		/// <summary>
		/// Gets if the teleport is available.<para>
		/// Calls the defined variable conditions.</para>
		/// </summary>
		/// <returns><c>true</c>, if teleport is available, <c>false</c> otherwise.</returns>
		public bool Available()
		{
			return this.variables.CheckVariables();
		}

		public int TypeID
		{
			get
			{
				return this.typeID;
			}
		}

		public IContentSimple GetTypeContent()
		{
			// Area types, not a separate teleport type list, are used to group teleports.
			return ORK.AreaTypes.Get(this.typeID);
		}

		public override string GetIconTextCode()
		{
			// The code is the teleport icon prefix, then the realID, then "#". For example, realID
			// 3 gives the prefix followed by "3#".
			return TextCode.TeleportIcon + this.realID + "#";
		}

		public string GetInfo(Combatant c)
		{
			// Teleports add no combatant-specific info, so the result is always empty.
			return "";
		}

		/// <summary>
		/// Gets the portrait, if it has one defined, of the area type provided.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">The requested area type for getting the portrait.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// Like areas, the lookup by portrait type is left to TypeImagePortrait, using only
			// this teleport's portrait array.
			return TypeImagePortrait.GetPortrait(typeID, this.portrait);
		}
	}
}
