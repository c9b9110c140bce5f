/*
 * Lets the player spend a pool of distribution points across configured status value inputs for
 * the screen's combatant, and writes the results when the box closes. Show reads the available
 * points, builds one UI value input per configured input and puts them into a ValueInputContent.
 * Each ValueInputChanged moves points between the pool and the inputs, recomputes which directions
 * are enabled, updates every input and the message, and re-creates the tooltip preview that
 * GetPreview fills. Accept and cancel can come from the box buttons or from Accept/Cancel input
 * entries; both close the screen, and Closed applies values and consumes spent points unless the
 * cancel flag is set. valueInputs stays index-aligned with input.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Menu.Parts
{
	[ORKEditorHelp("Status Value Distribution", "Displays defined status values and allows distributing points.", "")]
	public class StatusValueDistributionMenuPart : BaseMenuPart, IChoice, IValueInputChoice, IPreviewable
	{
		[ORKEditorHelp("GUI Box", "The GUI box used to display the dialogue.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator = true)]
		public int guiBoxID = 0;
		[ORKEditorHelp("Show Portrait", "Show a portrait of the combatant.", "")]
		public bool showPortrait = false;
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed.", "")]
		[ORKEditorLayout("showPortrait", true, endCheckGroup = true)]
		[ORKEditorInfo(ORKDataType.PortraitType)] 
		public int portraitType = 0;
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true, label = new string[] { "%n = combatante name" })]
		[ORKEditorArray(ORKDataType.TextField)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title = null;
		
		[ORKEditorHelp("Message", "The text displayed in the dialogue.", "")]
		[ORKEditorInfo(separator = true, labelText = "Message Settings", 
			isTextArea = true, textAreaType = (int)ORKTextAreaType.Text, label = new string[] { "% = remaining points, %m = max/start points, %s = spent points" })]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.TextField)]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count,"");
		[ORKEditorInfo("Distribution Points", "Define the points that are available for distribution.", "", endFoldout = true)]
		public StatusValueDistributionPoints distributionPoints = new StatusValueDistributionPoints();
		
		[ORKEditorHelp("Allow Cancel", "The value input can be canceled using the cancel button.", "")]
		[ORKEditorInfo(separator = true, labelText = "Input Settings")]
		public bool allowCancel = false;
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the cursor is over a status value input.", "")]
		public bool enableTooltip = false;
		[ORKEditorArray(false, "Add Status Value Input", "Adds a status value input to this dialogue.", "", 
			"Remove", "Removes this status value input from the dialogue.", "",
			isCopy = true, isMove = true, noRemoveCount = 1, foldout = true, 
			foldoutText = new string[] { "Status Value Input", "Define the status value that will be used.", "" })]
		public StatusValueDistributionInput[] input = new StatusValueDistributionInput[] { new StatusValueDistributionInput() };

		// #
		// # VARIABLES
		// #

		private GUIBox box;
		/// <summary>
		/// Set before closing on cancel so Closed skips writing values; reset by each
		/// Show(MenuScreen).
		/// </summary>
		private bool canceled = false;
		private List<UI.BaseValueInput> valueInputs;

		/// <summary>
		/// Points still unspent; decreases as inputs rise and is capped at maxPoints.
		/// </summary>
		private int availablePoints = 0;
		/// <summary>
		/// Size of the pool, which grows when a status is lowered below its starting value.
		/// </summary>
		private int maxPoints = 0;
		/// <summary>
		/// Pool read at Show; Closed consumes the difference from availablePoints.
		/// </summary>
		private int initialPoints = 0;

		private string Message
		{
			get
			{
				// %s and %m are replaced before the bare %, which would otherwise eat their
				// percent sign. Example: max 10, available 4 gives %s 6, %m 10, % 4.
				return
					this.message[ORK.Game.Language].Replace("%s", ORK.TextDisplaySettings.numberFormatting.FormatInt(this.maxPoints - this.availablePoints)).
					Replace("%m", ORK.TextDisplaySettings.numberFormatting.FormatInt(this.maxPoints)).
					Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(this.availablePoints));
			}
		}

		/// <summary>
		/// With useAllPoints set, accepting needs every point spent; otherwise it is always
		/// allowed.
		/// </summary>
		public bool CanAccept { get { return !this.distributionPoints.useAllPoints || this.availablePoints == 0; } }

		// #
		// # CALLS
		// #

        public bool ShowOKButton(GUIBox origin)
        {
            // An Accept or Cancel input entry stands in for the box's own buttons, so either one
            // hides both.
            foreach (StatusValueDistributionInput input in this.input)
            {
                if (input.type == StatusValueInputType.Accept || input.type == StatusValueInputType.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        public bool ShowCancelButton(GUIBox origin)
        {
            foreach (StatusValueDistributionInput input in this.input)
            {
                if (input.type == StatusValueInputType.Accept || input.type == StatusValueInputType.Cancel)
                {
                    return false;
                }
            }
			return this.allowCancel;
        }

        public bool IsOKButtonActive(GUIBox origin)
        {
			return this.CanAccept;
        }

        public bool IsCancelButtonActive(GUIBox origin)
        {
			return this.allowCancel;
        }

		public override bool Controlable { get { return this.IsOpened; } }

		public override bool IsOpened { get { return this.box != null && this.box.IsOpened; } }

		public override bool IsClosed { get { return this.box == null; } }

		public bool Tick(GUIBox origin)
		{
			return false;
		}

        public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		public override bool FocusFirst()
		{
			if (this.box != null)
			{
				this.box.SetFocus();
				return true;
			}
			return false;
		}

		public override bool IsFocused()
		{
			return this.box != null && this.box.Focused;
		}

		public void FocusGained(GUIBox origin)
		{
			
		}

		public void FocusLost(GUIBox origin)
		{
			
		}

		public void OutOfBoxClick(GUIBox origin)
		{

		}
		
		// #
		// # FUNCTIONS
		// #
		
		public override void Refresh()
		{
			this.markRefresh = false;
			this.Show();
		}

		public override void Show(MenuScreen s)
		{
			this.screen = s;
			this.canceled = false;
			this.Show();
		}

		public void Show()
		{
			if (this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;

				this.box.InitIn();
			}

			// Each Show rereads the points from the combatant and resets all three counters, and
			// the inputs are rebuilt, so a Refresh discards moves not yet applied.
			this.initialPoints = this.distributionPoints.GetAvailablePoints(this.screen.Combatant);
			this.maxPoints = this.initialPoints;
			this.availablePoints = this.initialPoints;

			string text = this.Message;
			string name = this.useTitle ? this.title[ORK.Game.Language].Replace("%n", this.screen.Combatant.GetName()) : "";

			// When the box first opens, available equals max, so decrease is enabled only after
			// something has been spent or freed.
			bool enableDecrease = this.availablePoints < this.maxPoints;
			bool enableIncrease = this.availablePoints > 0;

			// Built fresh each time; entry i belongs to input[i], which ValueInputChanged, Closed
			// and GetPreview rely on.
			this.valueInputs = new List<UI.BaseValueInput>();
			for (int i = 0; i < this.input.Length; ++i)
			{
				this.valueInputs.Add(this.input[i].GetValueInput(this.screen.Combatant, this.enableTooltip, 
    					enableDecrease, enableIncrease, this.availablePoints, this.CanAccept, this.allowCancel));
			}

			this.box.Content = new ValueInputContent(text, name, this.valueInputs, this, 
			                             this.showPortrait ? this.screen.Combatant.UI.GetPortrait(this.portraitType) : null, 0);

			this.box.InitIn();
		}

		public override void ChangeCombatant(Combatant old)
		{
		}

		public override void Close(bool closeImmediately)
		{
			if (GUIBox.IsActive(this.box))
			{
				if (closeImmediately)
				{
					ORK.GUI.Tooltip.Preview = null;
					this.box.SetOutDone();
					this.box = null;
					this.valueInputs = null;
				}
				else
				{
					this.box.InitOut();
				}
			}
		}
		
		public void Closed(GUIBox origin)
		{
			ORK.GUI.Tooltip.Preview = null;
			this.box = null;
			// Values are written only when not canceled and the inputs still exist.
			if (this.screen != null && this.screen.Combatant != null && this.valueInputs != null && !this.canceled)
			{
				for (int i = 0; i < this.input.Length; ++i)
				{
					this.input[i].SetNewValue(this.valueInputs[i], this.screen.Combatant);
				}
				// Consumed points are initial minus remaining, e.g. start 10, end 3 consumes 7.
				// This can be negative when lowering a status freed points beyond the starting
				// pool.
				this.distributionPoints.ConsumePoints(this.initialPoints - this.availablePoints, this.screen.Combatant);
				this.screen.Combatant.Status.MarkResetStatus();
			}

			this.valueInputs = null;
		}
		
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Closing only when accepting is allowed; Closed then applies the values.
			if (this.CanAccept)
			{
				ORK.GUI.Tooltip.Preview = null;
				this.screen.Close();
			}
		}
		
		public void SelectionChanged(int index, GUIBox origin)
		{ }

		public void Canceled(GUIBox origin)
		{
			// Cancel is ignored unless allowed; the flag is set before closing so Closed skips
			// writing values.
			if (this.allowCancel)
			{
				ORK.GUI.Tooltip.Preview = null;
				origin.Audio.PlayCancel();
				this.canceled = true;
				this.screen.Close();
			}
		}

		public void ValueInputChanged(int index, GUIBox origin)
		{
			if (this.valueInputs != null && index >= 0 && index < this.input.Length)
			{	
				if (this.input[index].type == StatusValueInputType.StatusValue)
				{
					UI.IntValueInput valueInput = this.valueInputs[index] as UI.IntValueInput;
					if (valueInput != null)
					{
						int change = valueInput.GetChangeInPoints();
						// A positive change spends points and a negative one returns them.
						this.availablePoints -= change;
							
						// Lowering a value below its starting value, where the input allows status
						// decreases, moves that start down and grows the pool. For example, a
						// change of -1 adds 1 to availablePoints, lowers initialValue by 1 and
						// raises maxPoints by 1.
						if (change < 0 && this.input[index].canDecreaseStatus && valueInput.value < valueInput.initialValue)
						{
							valueInput.initialValue += change;
							this.maxPoints -= change;
						}
						else
						{
							// Otherwise returned points cannot raise the pool above its size.
							if (this.availablePoints > this.maxPoints)
							{
								this.availablePoints = this.maxPoints;
							}
						}

						bool enableDecrease = this.availablePoints < this.maxPoints;
						bool enableIncrease = this.availablePoints > 0;

						// Every input is updated, not only the changed one, because the shared
						// pool decides whether any of them can still rise or fall.
						for (int i = 0; i < this.input.Length; ++i)
						{
							this.input[i].UpdateValueInput(this.valueInputs[i], this.screen.Combatant,
                                                                enableDecrease, enableIncrease, this.availablePoints, this.CanAccept, this.allowCancel);
						}

						((ValueInputContent)this.box.Content).UpdateText(this.Message);
					}

					// Each status value change clears the tooltip preview and re-creates it for
					// the screen's combatant, with this part as its source.
					ORK.GUI.Tooltip.Preview = null;
					ORK.GUI.Tooltip.Preview = new PreviewSelection
						(this.screen.Combatant, null, this, false);
				}
				else if (StatusValueInputType.Accept == this.input[index].type)
				{
					if (this.CanAccept)
					{
						ORK.GUI.Tooltip.Preview = null;
						this.screen.Close();
					}
				}
				else if (StatusValueInputType.Cancel == this.input[index].type)
				{
					// Same as Canceled, but without the cancel sound.
					if (this.allowCancel)
					{
						ORK.GUI.Tooltip.Preview = null;
						this.canceled = true;
						this.screen.Close();
					}
				}
			}
		}

		// #
		// # IPREVIEWABLE
		// #

		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			StatusPreview preview = null;
			// A preview exists only for the screen's own combatant while inputs are open;
			// otherwise the result is null.
			if (this.valueInputs != null && this.screen.Combatant == combatant)
			{
				StatusPreviewInformation info = new StatusPreviewInformation(combatant);
				for (int i = 0; i < this.input.Length; ++i)
				{
					if (this.input[i].type == StatusValueInputType.StatusValue)
					{
						UI.IntValueInput valueInput = this.valueInputs[i] as UI.IntValueInput;
						if (valueInput != null)
						{
							// Adds the gap between the input value and the combatant's current
							// base value; base 12 and input 15 adds 3 to that status.
							info.statusValue[this.input[i].statusID] += valueInput.value - this.screen.Combatant.Status[this.input[i].statusID].GetBaseValue();
						}
					}
				}
				this.screen.Combatant.Status.GetStatusChanges(ref info);
				preview = this.screen.Combatant.Status.GetPreviewChanges(info);

				preview.statusValue.CheckValues();
			}
			return preview;
		}

		#region IContent Compatibility
		
		/// <summary>
		/// These content members only satisfy the interface and return -1, null or empty text.
		/// </summary>
		public int TypeID { get { return -1; } }

		public int ID { get { return -1; } }

		public IContentSimple GetTypeContent () { return null; }

		public string GetInfo (Combatant c) { return ""; }

		public string GetName () { return ""; }

		public string GetShortName () { return ""; }

		public string GetDescription () { return ""; }

		public string GetIconTextCode () { return ""; }

		public Texture GetIcon () { return null; }

		public GUIContent GetContent () { return null; }

		#endregion
	}
}
