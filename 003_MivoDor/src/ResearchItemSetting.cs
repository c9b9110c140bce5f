using System.Text;

namespace MivoDor
{
	/// <summary>
	/// A research item of a research tree: what is researched, how long it takes, how often it
	/// can be researched, its requirements, costs and game events.
	/// </summary>
	public class ResearchItemSetting : BaseData
	{
		/// <summary>
		/// The type of the researched content.
		/// </summary>
		[ORKEditorHelp("Research Type", "Select what will be researched.", "")]
		[ORKEditorInfo("Research Item", "Define what will be researched.", "",
			settingBaseType = typeof(BaseResearchItem), settingAutoSetup = "settings")]
		public string type = typeof(NoneResearchItem).ToString();

		/// <summary>
		/// The researched content.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public BaseResearchItem settings = new NoneResearchItem();

		/// <summary>
		/// How the research progresses.
		/// </summary>
		[ORKEditorHelp("Duration Type", "Select how the research progresses:\n" +
			"- None: The research finishes immediately.\n" +
			"- Manual: The progress is added by events.\n" +
			"- Time: The progress is the time in seconds since starting the research.", "")]
		[ORKEditorInfo("Duration Settings", "Define how long researching takes.", "")]
		public ResearchItemDuration durationType = ResearchItemDuration.None;

		/// <summary>
		/// The progress needed to finish the research.
		/// </summary>
		[ORKEditorInfo(labelText = "Duration", label = new string[] { "The progress needed to finish the research (in seconds for 'Time')." })]
		[ORKEditorLayout("durationType", ResearchItemDuration.None, elseCheckGroup = true, endCheckGroup = true, autoInit = true)]
		public FloatValue duration;

		/// <summary>
		/// Whether the number of times the item can be researched is limited.
		/// </summary>
		[ORKEditorHelp("Limit Research Times", "The item can only be researched a limited number of times.", "")]
		[ORKEditorInfo(separator = true)]
		public bool limitResearchTimes = true;

		/// <summary>
		/// How often the item can be researched.
		/// </summary>
		[ORKEditorHelp("Research Times", "How often the item can be researched.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("limitResearchTimes", true, endCheckGroup = true)]
		public int researchTimes = 1;

		/// <summary>
		/// Whether the research uses requirements.
		/// </summary>
		[ORKEditorHelp("Use Requirements", "The research depends on requirements of the combatant.", "")]
		[ORKEditorInfo("Requirements", "Researching can depend on status requirements and variable conditions.", "")]
		public bool useRequirements = false;

		/// <summary>
		/// The requirements.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useRequirements", true, endCheckGroup = true, autoInit = true)]
		public SimpleCombatantRequirement requirement;

		/// <summary>
		/// Whether all or one of the costs are used.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one cost will be used.", "")]
		[ORKEditorInfo("Research Costs", "The costs consumed when starting the research. Canceling the research gives them back.", "",
			isEnumToolbar = true, toolbarWidth = 75)]
		public Needed costsNeeded = Needed.All;

		/// <summary>
		/// The costs.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public LearnCost[] cost = new LearnCost[0];

		/// <summary>
		/// The game events of the research.
		/// </summary>
		[ORKEditorInfo("Game Events", "Game events started when starting, canceling or finishing the research.", "", endFoldout = true)]
		public ResearchEventSettings eventSettings = new ResearchEventSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchItemSetting"/> class.
		/// </summary>
		public ResearchItemSetting()
		{
		}

		/// <summary>
		/// Gets whether the number of research times is limited.
		/// </summary>
		public bool IsResearchTimeLimited
		{
			get { return this.limitResearchTimes || this.settings.ResearchOnce; }
		}

		/// <summary>
		/// Gets how often the item can be researched.
		/// </summary>
		public int ResearchTimes
		{
			get { return this.settings.ResearchOnce ? 1 : this.researchTimes; }
		}

		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public bool CheckRequirements(Combatant combatant)
		{
			return !this.useRequirements || this.requirement.Check(combatant);
		}

		/// <summary>
		/// Checks the costs.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public bool CheckCosts(Combatant combatant)
		{
			return LearnCost.Check(combatant, this.cost, this.costsNeeded);
		}

		/// <summary>
		/// Consumes the costs.
		/// </summary>
		/// <returns>The index of the one cost taken when only one is needed, else -1.</returns>
		/// <param name="combatant">Combatant.</param>
		public int ConsumeCosts(Combatant combatant)
		{
			for(int i = 0; i < this.cost.Length; i++)
			{
				if(this.cost[i].CheckCosts(combatant) && this.cost[i].Consume(combatant)
					&& Needed.One == this.costsNeeded)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Gives the costs back.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="index">The index of the one cost taken, -1 for all.</param>
		public void RefundCosts(Combatant combatant, int index)
		{
			for(int i = 0; i < this.cost.Length; i++)
			{
				if(index < 0 || index == i)
				{
					this.cost[i].Refund(combatant);
				}
			}
		}

		/// <summary>
		/// Determines whether there are consumed status value costs that can be previewed.
		/// </summary>
		public bool HasPreviewableCosts()
		{
			for(int i = 0; i < this.cost.Length; i++)
			{
				if(this.cost[i].consume && LearnCostType.StatusValue == this.cost[i].type)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the costs to the preview.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="preview">Preview.</param>
		public void GetCostPreview(Combatant combatant, StatusPreview preview)
		{
			for(int i = 0; i < this.cost.Length; i++)
			{
				this.cost[i].GetCostPreview(combatant, preview);
			}
		}

		/// <summary>
		/// Gets the costs as text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public string GetCostString(Combatant combatant)
		{
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < this.cost.Length; i++)
			{
				this.cost[i].GetCostString(ref builder, combatant);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Gets the quantity text of the researched content.
		/// </summary>
		public string GetItemQuantityText()
		{
			return this.settings.GetQuantityText();
		}

		/// <summary>
		/// Gets the portrait of the researched content.
		/// </summary>
		/// <param name="typeID">Portrait type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.settings.GetPortrait(typeID);
		}

		/// <summary>
		/// Editor auto setup: creates the researched content of the selected type.
		/// </summary>
		/// <param name="fieldName">Field name.</param>
		public override void EditorAutoSetup(string fieldName)
		{
			if(this.settings == null || !this.settings.IsType(this.type))
			{
				DataObject data = this.settings != null ? this.settings.GetData() : null;
				object newType = ReflectionTypeHandler.Instance.CreateInstance(this.type, typeof(BaseResearchItem));
				if(newType is BaseResearchItem)
				{
					this.settings = (BaseResearchItem)newType;
					this.settings.SetData(data);
				}
				else
				{
					this.settings = new NoneResearchItem();
					this.settings.SetData(data);
					this.type = this.settings.GetType().ToString();
				}
			}
		}
	}
}
