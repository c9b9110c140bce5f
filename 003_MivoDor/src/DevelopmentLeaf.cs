namespace MivoDor
{
	/// <summary>
	/// Development leaf.
	/// </summary>
	public abstract class DevelopmentLeaf : BaseData
	{
		#region Variables

		// Name
		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorArray(dataType = ORKDataType.Text)]
		[ORKEditorLayout("ownName", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorHelp("Name", "The name used for the upgrade.", "")]
		public string[] name;
		[ORKEditorHelp("Own Name", "Override the name of the status value or ability.", "")]
		[ORKEditorInfo("Override Name", "The name of the status value or ability can optionally be overridden by this upgrade.", "")]
		public bool ownName = false;

		[ORKEditorInfo(expandWidth = true, endFoldout = true)]
		[ORKEditorArray(dataType = ORKDataType.Text)]
		[ORKEditorLayout("ownShortName", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorHelp("Short Name", "The short name used for the upgrade.", "")]
		public string[] shortName;
		[ORKEditorHelp("Own Name", "Override the short name of the status value or ability.", "")]
		[ORKEditorInfo("Override Short Name", "The short name of the status value or ability can optionally be overridden by this upgrade.", "")]
		public bool ownShortName = false;

		// Description
		[ORKEditorInfo(isTextArea = true, endFoldout = true)]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Text)]
		[ORKEditorLayout("ownDescription", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorHelp("Description", "The description used for the upgrade.", "")]
		public string[] description;
		[ORKEditorHelp("Own Description", "Override the description of the status value or ability.", "")]
		[ORKEditorInfo("Override Description", "The description of the status value or ability can optionally be overridden by this upgrade.", "")]
		public bool ownDescription = false;

		// Requirements
		[ORKEditorInfo("Learn Requirements", "Learning/upgrading can depend on status requirements of the user and variable conditions.", "", endFoldout = true)]
		public SimpleCombatantRequirement learnRequirements = new SimpleCombatantRequirement();

		// Cost
		[ORKEditorHelp("Needed", "Either all or only one cost will be used.\nWhen only using one cost, the first available cost will be used (must be consumed)."
						, "")]
		[ORKEditorInfo("Learn Costs",
						"Define the costs for learning this ability or using this upgrade.\n"
						+ "Learning/upgrading can cost 'Experience' type status values, items, equipment and currency."
						, "", isEnumToolbar = true, toolbarWidth = 75)]
		public Needed costsNeeded = Needed.All;
		[ORKEditorInfo(endFoldout = true)]
		public LearnCost[] learnCost = new LearnCost[0];

		// variable change
		[ORKEditorInfo("Finish Variable Changes", "Change global variables or object variables on the user after learning/upgrading.", "")]
		[ORKEditorHelp("Variable Origin", "Select which variables will be changed:\n" +
			"- Global: Global variables.\n" +
			"- Object: Object variables of the user.\n" +
			"- Both: Global variables and object variables of the user.", "")]
		public UserVariableOrigin finishVariableOrigin = UserVariableOrigin.Global;

		[ORKEditorInfo(endFoldout = true)]
		public VariableSetter finishVariables = new VariableSetter();

		#endregion

		/// <summary>
		/// Learn this ability and consumes the cost for the combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public abstract void Learn(Combatant combatant);

		/// <summary>
		/// Gets the shortcut of a combatant.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="displayType">Display type.</param>
		public abstract IShortcut GetShortcut(Combatant combatant, UpgradeDisplayType displayType);

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// requirements
			if (data.Contains<int>("needed"))
			{
				// Legacy requirement data ("needed" plus "learnRequirement" files) replaces the
				// requirement list entirely.
				data.Get<Needed>("needed", ref this.learnRequirements.needed);
				DataObject[] reqArr = data.GetFileArray("learnRequirement");
				this.learnRequirements.req = new StatusRequirement[reqArr.Length];
				for (int i = 0; i < reqArr.Length; i++)
				{
					this.learnRequirements.req[i] = new StatusRequirement();
					this.learnRequirements.req[i].SetData(reqArr[i]);
				}
			}

			// variable changes
			if (data.Contains<bool>("finishUserVariables"))
			{
				// Legacy "finishUserVariables" true maps to object variables; false keeps the
				// loaded origin.
				bool user = false;
				data.Get("finishUserVariables", ref user);
				if (user)
				{
					this.finishVariableOrigin = UserVariableOrigin.Object;
				}
			}
		}

		/// <summary>
		/// Checks whether the specified combatant can learn this ability.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CanLearn(Combatant combatant)
		{
			return this.CheckCosts(combatant) && this.CheckRequirements(combatant);
		}

		/// <summary>
		/// Checks whether the specified combatant has the required costs for learning this ability.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CheckCosts(Combatant combatant)
		{
			// A null combatant passes the cost check, but the requirement check fails it, so
			// CanLearn is false for null.
			return combatant != null? LearnCost.Check(combatant, this.learnCost, this.costsNeeded) : true;
		}

		/// <summary>
		/// Checks whether the specified combatant has the required costs and requirements for learning this ability.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CheckRequirements(Combatant combatant)
		{
			return combatant != null && this.learnRequirements.Check(combatant);
		}

		/// <summary>
		/// Removes the costs from the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual void ConsumeCosts(Combatant combatant)
		{
			// finish variable changes
			if (UserVariableOrigin.Global == this.finishVariableOrigin)
			{
				// Variable changes run before costs are consumed, and also when consuming a cost
				// fails.
				this.finishVariables.SetVariables(ORK.Game.Variables);
			}
			else if (UserVariableOrigin.Object == this.finishVariableOrigin)
			{
				// Object and Both origins use combatant.Variables, so the combatant must not be
				// null here.
				this.finishVariables.SetVariables(combatant.Variables);
			}
			else if (UserVariableOrigin.Both == this.finishVariableOrigin)
			{
				this.finishVariables.SetVariables(ORK.Game.Variables);
				this.finishVariables.SetVariables(combatant.Variables);
			}

			// consume costs
			if (Needed.One == this.costsNeeded)
			{
				// search first available
				for (int i = 0; i < this.learnCost.Length; i++)
				{
					// For "One", the first cost that is both available and actually consumed ends
					// the search; a cost with consume off returns false, so the search moves on to
					// the next one.
					if (this.learnCost[i].CheckCosts(combatant) && this.learnCost[i].Consume(combatant))
					{
						break;
					}
				}
			}
			else
			{
				// all
				for (int i = 0; i < this.learnCost.Length; i++)
				{
					// For "All", every cost is consumed without checking again; call CheckCosts
					// first.
					this.learnCost[i].Consume(combatant);
				}
			}
		}

		/// <summary>
		/// Gets the cost string for a combatant.
		/// </summary>
		/// <returns>The cost string.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual string GetCostString(Combatant combatant)
		{
			System.Text.StringBuilder csb = new System.Text.StringBuilder();
			for (int i = 0; i < this.learnCost.Length; i++)
			{
				this.learnCost[i].GetCostString(ref csb, combatant);
			}
			return csb.ToString();
		}

		/// <summary>
		/// Gets the cost preview for a combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="preview">Preview.</param>
		public virtual void GetCostPreview(Combatant combatant, StatusPreview preview)
		{
			for (int i = 0; i < this.learnCost.Length; i++)
			{
				this.learnCost[i].GetCostPreview(combatant, preview);
			}
		}
	}

	/// <summary>
	/// Learn cost setting.
	/// </summary>
	public class LearnCost : BaseData
	{
		#region Variables

		[ORKEditorHelp("Cost Type", "Select the type of the learn cost:\n" +
			"- Status Value: A status value will be used.\n" +
			"- Item: An item, weapon, armor or currency will be used.", "")]
		public LearnCostType type = LearnCostType.StatusValue;

		[ORKEditorHelp("Consume Cost", "This cost will be consumed.\nIf disabled, the cost is only used as a requirement.", "")]
		public bool consume = true;

		[ORKEditorHelp("Status Value", "Select the status value that will be used.\n" +
					"WHen using 'Normal' type status values, the cost will also reduce the base value.", "")]
		[ORKEditorLayout("type", LearnCostType.StatusValue)]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		[ORKEditorInfo(separator = true, labelText = "Cost Value",
			label = new string[] {
			"The required/consumed quantity of the status value when learning/upgrading." })]
		[ORKEditorLayout(endCheckGroup = true)]
		public FloatValue costValue = new FloatValue();

		[ORKEditorLayout("type", LearnCostType.Item, endCheckGroup = true, autoInit = true)]
		public ItemCost item;

		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Show Flying Text", "The change flying texts will be displayed (if defined, e.g. status value change, inventory change).\n" +
											"If disabled, the no flying text will appear.", "")]
		public bool showFlyingText = false;

		[ORKEditorHelp("Show Console", "The change will be displayed in the console.", "")]
		public bool showConsole = false;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LearnCost"/> class.
		/// </summary>
		public LearnCost()
		{ }

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if (data.Contains<int>("cost"))
			{
				int costValue = 0;
				data.Get("cost", ref costValue);
				this.costValue.type = NumberValueType.Value;
				this.costValue.value = costValue;
			}
			if (data.Contains<bool>("showNotification"))
			{
				data.Get("showNotification", ref this.showFlyingText);
			}
		}

		/// <summary>
		/// Checks the cost for a combatant.
		/// </summary>
		/// <returns><c>true</c>, if costs were checked, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual bool CheckCosts(Combatant combatant)
		{
			if (this.type == LearnCostType.StatusValue)
			{
				// Only the amount above the status minimum counts, e.g. value 50, minimum 10, cost
				// 40 passes, cost 41 fails.
				return combatant.Status[this.statusID].GetValue() - combatant.Status[this.statusID].GetMinValue()
					>= this.costValue.GetValue(combatant, combatant);
			}
			else if (LearnCostType.Item == this.type)
			{
				return this.item.Has(combatant.Inventory, combatant, combatant);
			}
			// Unknown cost types never pass.
			return false;
		}

		/// <summary>
		/// Removes the cost from a combatant.
		/// </summary>
		/// <returns><c>true</c>, if the cost was consumed, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual bool Consume(Combatant combatant)
		{
			if (this.consume)
			{
				if (this.type == LearnCostType.StatusValue)
				{
					// The float cost is truncated toward zero, e.g. 12.7 removes 12.
					int change = -(int)this.costValue.GetValue(combatant, combatant);
					// Normal status values also lose base value so the cost isn't restored when
					// values are recalculated.
					if (combatant.Status[this.statusID].IsNormal())
					{
						combatant.Status[this.statusID].AddBaseValueAccess(change);
					}
					combatant.Status[this.statusID].AddValueAccess(
						change,
						false, false, false, false, this.showFlyingText, this.showConsole, null);
					return true;
				}
				else if (LearnCostType.Item == this.type)
				{
					return this.item.Remove(combatant.Inventory, combatant, combatant, true, this.showFlyingText, this.showConsole);
				}
			}

			// Returns false when consume is off, even though nothing failed.
			return false;
		}

		/// <summary>
		/// Refund the specified consumed cost.
		/// </summary>
		/// <param name="combatant"></param>
		public virtual void Refund(Combatant combatant)
		{
			if (this.consume)
			{
				if (this.type == LearnCostType.StatusValue)
				{
					// Refund mirrors Consume with the same truncated amount, evaluated again now,
					// so a cost formula that changed gives back a different amount.
					int change = (int)this.costValue.GetValue(combatant, combatant);
					if (combatant.Status[this.statusID].IsNormal())
					{
						combatant.Status[this.statusID].AddBaseValueAccess(change);
					}
					combatant.Status[this.statusID].AddValueAccess(
						change,
						false, false, false, false, this.showFlyingText, this.showConsole, null);
				}
				else if (LearnCostType.Item == this.type)
				{
					this.item.Add(combatant.Inventory, combatant, combatant, false, this.showFlyingText, this.showConsole);
				}
			}
		}

		/// <summary>
		/// Gets the cost string for a combatant.
		/// </summary>
		/// <returns>The cost string.</returns>
		/// <param name="combatant">Combatant.</param>
		public virtual void GetCostString(ref System.Text.StringBuilder builder, Combatant combatant)
		{
			if (this.consume)
			{
				if (this.type == LearnCostType.StatusValue)
				{
					ORK.TextDisplaySettings.useCostDisplay.AddStatusValue(
						ref builder, this.statusID, (int)this.costValue.GetValue(combatant, combatant), false);
				}
				else if (LearnCostType.Item == this.type)
				{
					ORK.TextDisplaySettings.useCostDisplay.AddItem(
						ref builder, this.item.id, (int)this.item.quantityValue.GetValue(combatant, combatant), this.item.type);
				}
			}
		}

		/// <summary>
		/// Gets the cost preview for a combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="preview">Preview.</param>
		public virtual void GetCostPreview(Combatant combatant, StatusPreview preview)
		{
			if (this.consume && preview != null)
			{
				if (this.type == LearnCostType.StatusValue)
				{
					int change = (int)this.costValue.GetValue(combatant, combatant);
					// The preview lowers both the min and max bounds by the cost.
					preview.statusValue.minValue[this.statusID] -= change;
					preview.statusValue.maxValue[this.statusID] -= change;
				}
			}
		}

		/// <summary>
		/// Checks whether the specified combatant has all the required costs.
		/// </summary>
		/// <returns><c>true</c>, if has, <c>false</c> otherwise.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="cost">Array.</param>
		/// <param name="needed">Needed.</param>
		public static bool Check(Combatant combatant, LearnCost[] cost, Needed needed)
		{
			// An empty cost list always passes, for both All and One.
			if (cost.Length != 0)
			{
				for (int i = 0; i < cost.Length; i++)
				{
					if (cost[i].CheckCosts(combatant))
					{
						if (Needed.One == needed)
						{
							// one is all ;-)
							return true;
						}
					}
					else if (needed == Needed.All)
					{
						return false;
					}
				}
				// Reaching here with One means no cost was available.
				if (needed == Needed.All)
				{
					// all checked
					return true;
				}
				else
				{
					// one failed
					return false;
				}
			}
			else
			{
				return true;
			}
		}
	}
}
