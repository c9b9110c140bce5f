using System.Collections.Generic;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// HUD settings.
	/// </summary>
	public class HUDsSettings : BaseLanguageSettings<HUDSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public HUDsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "huds";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.HUDs;
			}
		}

		/// <summary>
		/// Creates the instances of the HUDs that are displayed, except individual combatant HUDs,
		/// which each combatant creates for itself.
		/// </summary>
		/// <returns>The HUD instances.</returns>
		public List<HUDInstance> CreateHUDs()
		{
			List<HUDInstance> list = new List<HUDInstance>();
			for(int i = 0; i < this.data.Length; i++)
			{
				if(!this.data[i].noDisplay && !this.data[i].settings.IsIndividual)
				{
					this.data[i].SetInitialToggleState();
					list.Add(this.data[i].settings.CreateInstance(this.data[i]));
				}
			}
			return list;
		}

		/// <summary>
		/// Creates the instances of the individual combatant HUDs of a combatant.
		/// </summary>
		/// <returns>The HUD instances.</returns>
		/// <param name="factionID">The faction of the combatant.</param>
		public List<CombatantSingleHUDInstance> CreateIndividualCombatantHUDs(int factionID)
		{
			List<CombatantSingleHUDInstance> list = new List<CombatantSingleHUDInstance>();
			for(int i = 0; i < this.data.Length; i++)
			{
				if(!this.data[i].noDisplay && this.data[i].settings.IsIndividual &&
					this.data[i].settings is CombatantHUDSetting)
				{
					CombatantSingleHUDInstance instance = this.data[i].settings.CreateInstance(this.data[i]) as CombatantSingleHUDInstance;
					if(instance != null)
					{
						list.Add(instance);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Checks the toggle keys of the HUDs.
		/// </summary>
		public void CheckToggleKeys()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				if(!this.data[i].noDisplay)
				{
					this.data[i].CheckToggleKey();
				}
			}
		}
	}
}
