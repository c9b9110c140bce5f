/*
 * Draws the editor's About tab as three foldouts: a panel with links and project-asset switching,
 * the contributor and patron names, and a count summary of every data collection. ShowTab wraps
 * ShowSettings in a scroll view and a disabled group, so all controls are greyed out while
 * this.editable is false. The project panel has two states held in projectChangeMode: by default
 * it shows the loaded asset with buttons to switch or create one, and in change mode it shows an
 * object picker whose choice is kept in projectAsset. Loading, cancelling and creating each reset
 * projectAsset to null and leave change mode, so the next visit starts clean.
 */
using UnityEditor;
using UnityEngine;
using System;

namespace MivoDor.Editor
{
	public sealed class AboutORKTab : ORKEditorTab
	{
		/// <summary>
		/// Asset chosen in the picker while in change mode; it is set to null on entering change
		/// mode and on every way out of it.
		/// </summary>
		private ORKProjectAsset projectAsset;
		/// <summary>
		/// Selects which half of the project panel is drawn: false shows the loaded asset, true
		/// shows the picker with Load and Cancel.
		/// </summary>
		private bool projectChangeMode = false;

		public AboutORKTab()
		{
		}

		/// <summary>
		/// Each Begin call below has a matching End call in reverse order; a missing one unbalances
		/// the editor layout.
		/// </summary>
		public override void ShowTab()
		{
			ClearShow();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			// Disables every control drawn by ShowSettings, buttons included, when the tab is not
			// editable.
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();		
			EditorGUI.EndDisabledGroup();
			// Pushes the content to the top of the scroll area.
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();		
		}
		
		public override void ShowSettings()
		{
			// BeginFoldout returns true only while the foldout is open, but EndFoldout sits
			// outside the if so it is called in both states.
			if(this.BeginFoldout("ORK Framework Information","Displays information about ORK.","",true))
			{
				ORKWindow.Instance().ShowLogo();
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("ORK Framework");
				ORKEditor.Label("Version: "+ORK.VERSION+" for Unity 2017");
				ORKEditor.Label("(c) 2013 Sample Studio e.U. All rights reserved.");
				EditorGUILayout.Separator();				
				ORKEditor.BoldLabel("Limited Licence");
				EditorGUILayout.Separator();

				// Button returns true only in the GUI pass in which it was clicked, so the URL
				// opens once per click.
				if(ORKEditor.Button("Buy Full Licence","Open the ORK Framework shop website in your default browser.",""))
				{
					Application.OpenURL("http://mivodor.example/download/");
				}

				EditorGUILayout.Separator();
				EditorGUILayout.Separator();
				// Two buttons share a row; the FlexibleSpace after them keeps them packed to the
				// left.
				EditorGUILayout.BeginHorizontal();
				if(ORKEditor.MediumButton("Visit Website","Open the ORK Framework website in your default browser.",""))
				{
					Application.OpenURL("http://mivodor.example/");
				}
				if(ORKEditor.MediumButton("Tutorials","Open the ORK Framework tutorials website in your default browser.",""))
				{
					Application.OpenURL("http://mivodor.example/tutorials/");
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();

				EditorGUILayout.BeginHorizontal();
				if(ORKEditor.MediumButton("Community Forum","Get help, give help or show your work - join the ORK Community!",""))
				{
					Application.OpenURL("http://forum.mivodor.example/");
				}
				if(ORKEditor.MediumButton("Contact (email)","Send us an email!\nLet us know if you have any problems, feature requests or just want to tell us how awesome ORK is!",""))
				{
					Application.OpenURL("mailto:contact@mivodor.example");
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				EditorGUILayout.Separator();
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Loaded Project Asset");
				// In change mode, the picker replaces the loaded-asset labels until the user loads
				// or cancels.
				if(this.projectChangeMode)
				{
					// The false argument limits the picker to project assets and excludes scene
					// objects; the result is cast back to the project asset type.
					this.projectAsset = (ORKProjectAsset)EditorGUILayout.ObjectField("Project Asset",this.projectAsset,
					                                          typeof(ORKProjectAsset),false,ORKEditor.WIDTH);	
					EditorGUILayout.BeginHorizontal();		
					// The button is evaluated first so it is always drawn; with no asset picked a
					// click does nothing and the tab stays in change mode.
					if(ORKEditor.MediumButton("Load Project","Loads the selected project asset file.","") && this.projectAsset != null)
					{
						// The dialog names the asset path; choosing Cancel keeps the current
						// selection and change mode as they are.
						if(EditorUtility.DisplayDialog("Load Project","Do you really want to load this project asset:\n"+AssetDatabase.GetAssetPath(this.projectAsset)+"\n\nUnsaved data will be lost.","Load", "Cancel"))
						{
							// The picked asset becomes the loaded project; setting GUI.changed
							// marks this GUI pass as changed.
							ORK.Data.ProjectAsset = this.projectAsset;
							this.projectAsset = null;
							this.projectChangeMode = false;
							GUI.changed = true;
						}
						// Runs after the modal dialog whether it was confirmed or not, so the
						// editor window gets focus back.
						ORKWindow.Instance().Focus();
					}
					// Leaves change mode without touching the loaded project.
					if(ORKEditor.MediumButton("Cancel","Cancels loading another project file.",""))
					{
						this.projectAsset = null;
						this.projectChangeMode = false;
						GUI.changed = true;
					}
					GUILayout.FlexibleSpace();	
					EditorGUILayout.EndHorizontal();
				}
				else
				{
					// Shows the asset path of the loaded project and its SaveTime text.
					EditorGUILayout.LabelField("Currently Loaded",AssetDatabase.GetAssetPath(ORK.Data.ProjectAsset));
					EditorGUILayout.LabelField("Last Change",ORK.Data.ProjectAsset.SaveTime);
					EditorGUILayout.BeginHorizontal();
					// Enters change mode with an empty picker, because projectAsset is cleared
					// first.
					if(ORKEditor.MediumButton("Load Other Project","Loads a different project asset file.",""))
					{
						this.projectAsset = null;
						this.projectChangeMode = true;
						GUI.changed = true;
					}
					if(ORKEditor.MediumButton("Create New Project","Opens a save file dialogue to create a new project asset file.",""))
					{
						// Two steps must both be confirmed: the warning dialog, then the save
						// panel.
						if(EditorUtility.DisplayDialog("New Project","Do you really want to create a new project asset?\nUnsaved data will be lost.","Create", "Cancel"))
						{
							string file = EditorUtility.SaveFilePanelInProject("Save Project Asset","","asset","Please enter the name of the project asset file that will be created.\nExisting files will be replaced!");
							// The save panel returns an empty string when the user cancels it, so
							// in that case no asset is created and nothing changes.
							if(file != "")
							{
								// The newly created asset at the chosen path becomes the loaded
								// project.
								ORK.Data.ProjectAsset = ORKAssetHelper.CreateORKProjectAsset(file);
								this.projectAsset = null;
								this.projectChangeMode = false;
								GUI.changed = true;
							}
						}
					}
					GUILayout.FlexibleSpace();
					EditorGUILayout.EndHorizontal();
				}
			}
			EndFoldout();


			// Lists the names supplied by EditorContent.Instance; an empty list leaves only the
			// headings.
			if(BeginFoldout("Sponsors","Check out this awesome people who support the further development of ORK Framework!\nYou can also become a patron on patreon.com and get awesome rewards in return.","",true))
			{
				ORKEditor.BoldLabel("Thanks to my patrons for supporting me!");
				
				EditorGUILayout.HelpBox("You can also become a sponsor to support the further development of ORK Framework - and get awesome rewards in return!",MessageType.Info,true);
				if(ORKEditor.Button("Become a Patron","Opens my patreon.com page.\nPlease consider supporting me me as a patron, so that I can continue to provide free updates, tutorials and support to anyone who needs it - every little bit helps!",""))
				{
					Application.OpenURL("http://patreon.com/samplestudio/");
				}
				
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Core Contributors");
				
				// One label per contributor, in the order the list holds them.
				foreach(string contributor in EditorContent.Instance.Contributors)
				{
					ORKEditor.Label(contributor);
				}	
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Sponsors");
				
				// One label per patron, in the order the list holds them.
				foreach(string sponsor in EditorContent.Instance.Patrons)
				{
					ORKEditor.Label(sponsor);
				}
				EditorGUILayout.Separator();
			}
			EndFoldout();


			// Every row shows the Count of one data collection as text; the values are read on
			// each draw, so they follow edits made in other tabs.
			if(this.BeginFoldout("Project Summary","Displays information about your project.","",true))
			{
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Base/Control");
				EditorGUILayout.LabelField("Input Keys",ORK.InputKeys.Count.ToString());
				EditorGUILayout.LabelField("Control Maps",ORK.ControlMaps.Count.ToString());
				EditorGUILayout.LabelField("Animation Types",ORK.AnimationTypes.Count.ToString());
				EditorGUILayout.LabelField("Animations",ORK.Animations.Count.ToString());
				EditorGUILayout.LabelField("Sound Types",ORK.SoundTypes.Count.ToString());
				EditorGUILayout.LabelField("Portrait Types",ORK.PortraitTypes.Count.ToString());
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Game");
				EditorGUILayout.LabelField("Languages",ORK.Languages.Count.ToString());
				EditorGUILayout.LabelField("Colors",ORK.Colors.Count.ToString());
				EditorGUILayout.LabelField("Difficulties",ORK.Difficulties.Count.ToString());
				EditorGUILayout.LabelField("Formula Types",ORK.FormulaTypes.Count.ToString());
				EditorGUILayout.LabelField("Formulas",ORK.Formulas.Count.ToString());
				EditorGUILayout.LabelField("Requirements",ORK.Requirements.Count.ToString());
				EditorGUILayout.LabelField("Console Types",ORK.ConsoleTypes.Count.ToString());
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("World");
				EditorGUILayout.LabelField("Camera Positions",ORK.CameraPositions.Count.ToString());
				EditorGUILayout.LabelField("Music Clips",ORK.MusicClips.Count.ToString());
				EditorGUILayout.LabelField("Global Events",ORK.GlobalEvents.Count.ToString());
				EditorGUILayout.LabelField("Area Types",ORK.AreaTypes.Count.ToString());
				EditorGUILayout.LabelField("Area Names",ORK.Areas.Count.ToString());
				EditorGUILayout.LabelField("Teleports",ORK.Teleports.Count.ToString());
				EditorGUILayout.LabelField("Shop Layouts",ORK.ShopLayouts.Count.ToString());
				EditorGUILayout.LabelField("Shops",ORK.Shops.Count.ToString());
				EditorGUILayout.LabelField("Log Types",ORK.LogTypes.Count.ToString());
				EditorGUILayout.LabelField("Logs",ORK.Logs.Count.ToString());
				EditorGUILayout.LabelField("Log Texts",ORK.LogTexts.Count.ToString());
				EditorGUILayout.LabelField("Scene Object Types",ORK.SceneObjectTypes.Count.ToString());
				EditorGUILayout.LabelField("Scene Objects",ORK.SceneObjects.Count.ToString());
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Status");
				EditorGUILayout.LabelField("Status Values",ORK.StatusValues.Count.ToString());
				EditorGUILayout.LabelField("Status Developments",ORK.StatusDevelopments.Count.ToString());
				EditorGUILayout.LabelField("Attack Attributes",ORK.AttackAttributes.Count.ToString());
				EditorGUILayout.LabelField("Defence Attributes",ORK.DefenceAttributes.Count.ToString());
				EditorGUILayout.LabelField("Status Effects",ORK.StatusEffects.Count.ToString());
				EditorGUILayout.LabelField("Status Bonuses",ORK.StatusBonuses.Count.ToString());
				EditorGUILayout.LabelField("Ability Types",ORK.AbilityTypes.Count.ToString());
				EditorGUILayout.LabelField("Abilities",ORK.Abilities.Count.ToString());
				EditorGUILayout.LabelField("Ability Trees",ORK.AbilityTrees.Count.ToString());
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Inventory");
				EditorGUILayout.LabelField("Item Types",ORK.ItemTypes.Count.ToString());
				EditorGUILayout.LabelField("Currencies",ORK.Currencies.Count.ToString());
				EditorGUILayout.LabelField("Items",ORK.Items.Count.ToString());
				EditorGUILayout.LabelField("Equipment Parts",ORK.EquipmentParts.Count.ToString());
				EditorGUILayout.LabelField("Weapons",ORK.Weapons.Count.ToString());
				EditorGUILayout.LabelField("Armors",ORK.Armors.Count.ToString());
				EditorGUILayout.LabelField("Crafting Types",ORK.CraftingTypes.Count.ToString());
				EditorGUILayout.LabelField("Crafting Recipes",ORK.CraftingRecipes.Count.ToString());
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Combatants");
				EditorGUILayout.LabelField("Factions",ORK.Factions.Count.ToString());
				EditorGUILayout.LabelField("Faction Benefits",ORK.FactionBenefits.Count.ToString());
				EditorGUILayout.LabelField("Classes",ORK.Classes.Count.ToString());
				EditorGUILayout.LabelField("Combatants",ORK.Combatants.Count.ToString());
				EditorGUILayout.LabelField("Combatant Groups",ORK.CombatantGroups.Count.ToString());
				EditorGUILayout.LabelField("Move AIs",ORK.MoveAIs.Count.ToString());
				EditorGUILayout.LabelField("Loot",ORK.Loot.Count.ToString());
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Battle System");
				EditorGUILayout.LabelField("Battle Menu",ORK.BattleMenus.Count.ToString());
				EditorGUILayout.LabelField("Battle AIs",ORK.BattleAIs.Count.ToString());
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Menus");
				EditorGUILayout.LabelField("GUI Boxes",ORK.GUIBoxes.Count.ToString());
				EditorGUILayout.LabelField("HUDs",ORK.HUDs.Count.ToString());
				EditorGUILayout.LabelField("Menu Screens",ORK.MenuScreens.Count.ToString());
				EditorGUILayout.LabelField("Combatant Selections",ORK.CombatantSelections.Count.ToString());
				EditorGUILayout.LabelField("Quantity Selections",ORK.QuantitySelections.Count.ToString());
				EditorGUILayout.Separator();
				
			}
			// Closes the summary foldout whether it was open or not.
			this.EndFoldout();
		}
	}
}
