using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Updates a text with variables, text codes and the content (name, description, status values)
	/// of a combatant (the player, a group member or the combatant of a game object).
	/// </summary>
	public class UpdateUIText : MonoBehaviour
	{
		/// <summary>
		/// The text that is updated.
		/// </summary>
		public Text textComponent;

		/// <summary>
		/// The text (with text codes).
		/// </summary>
		public string text = "";

		/// <summary>
		/// The time in seconds between the updates.
		/// </summary>
		public float updateTime = 0;

		/// <summary>
		/// Where the variables of variable text codes come from.
		/// </summary>
		public UIVariableOrigin variableOrigin = UIVariableOrigin.Global;

		/// <summary>
		/// The object variables (variable origin Object).
		/// </summary>
		public ObjectVariablesComponent objectVariablesComponent;

		/// <summary>
		/// Where the combatant comes from.
		/// </summary>
		public UIContentOrigin contentOrigin = UIContentOrigin.Player;

		/// <summary>
		/// The index of the player group member.
		/// </summary>
		public int memberIndex = 0;

		/// <summary>
		/// Finds the game object of the combatant.
		/// </summary>
		public FindObjectSetting findObject;

		/// <summary>
		/// The game object of the combatant.
		/// </summary>
		public GameObject contentObject;

		/// <summary>
		/// The combatant is searched again after a time.
		/// </summary>
		public bool updateObject = false;

		/// <summary>
		/// The time in seconds between the searches.
		/// </summary>
		public float objectUpdateTime = 1;


		// in-game
		private Combatant combatant;

		private float timeout = 0;

		private float objectTimeout = 0;


		/// <summary>
		/// Gets the combatant of the content origin.
		/// </summary>
		private Combatant GetCombatant()
		{
			if(UIContentOrigin.Player == this.contentOrigin)
			{
				return ORK.Game.ActiveGroup.Leader;
			}
			else if(UIContentOrigin.Member == this.contentOrigin)
			{
				List<Combatant> members = ORK.Game.ActiveGroup.GetGroup();
				return this.memberIndex < members.Count ? members[this.memberIndex] : null;
			}
			else if(UIContentOrigin.FindObject == this.contentOrigin && this.findObject != null)
			{
				List<GameObject> found = this.findObject.Find(this.gameObject);
				return found.Count > 0 ? ComponentHelper.GetCombatant(found[0]) : null;
			}
			return this.contentObject != null ? ComponentHelper.GetCombatant(this.contentObject) : null;
		}

		/// <summary>
		/// Updates the text after the update time.
		/// </summary>
		protected virtual void Update()
		{
			if(this.combatant == null ||
				(this.updateObject && UIContentOrigin.GameObject != this.contentOrigin &&
				(this.objectTimeout -= Time.deltaTime) <= 0))
			{
				this.combatant = this.GetCombatant();
				this.objectTimeout = this.objectUpdateTime;
			}
			this.timeout -= Time.deltaTime;
			if(this.timeout <= 0 && this.textComponent != null)
			{
				this.timeout = this.updateTime;
				this.textComponent.text = this.GetText();
			}
		}

		/// <summary>
		/// Gets the text with the content, status value and variable text codes replaced.
		/// </summary>
		private string GetText()
		{
			string result = this.text;
			if(this.combatant != null)
			{
				IContentSimple type = this.combatant.GetTypeContent();
				result = result.Replace("%tsn", type != null ? type.GetShortName() : "").
					Replace("%tn", type != null ? type.GetName() : "").
					Replace("%td", type != null ? type.GetDescription() : "").
					Replace("%sn", this.combatant.GetShortName()).
					Replace("%n", this.combatant.GetName()).
					Replace("%d", this.combatant.GetDescription());
				result = Regex.Replace(result, @"%sv(\.base|\.min|\.max|\.display)?([0-9]+)%",
					delegate(Match match)
					{
						int id = int.Parse(match.Groups[2].Value);
						if(id >= this.combatant.Status.Count)
						{
							return "";
						}
						StatusValue value = this.combatant.Status[id];
						string type2 = match.Groups[1].Value;
						return (type2 == ".base" ? value.GetBaseValue() :
							type2 == ".min" ? value.GetMinValue() :
							type2 == ".max" ? value.GetMaxValue() :
							type2 == ".display" ? value.GetDisplayValue() :
							value.GetValue()).ToString();
					});
			}
			VariableHandler handler = ORK.Game.Variables;
			if(UIVariableOrigin.Object == this.variableOrigin && this.objectVariablesComponent != null)
			{
				handler = this.objectVariablesComponent.GetHandler();
			}
			else if(UIVariableOrigin.ContentObject == this.variableOrigin)
			{
				GameObject content = this.combatant != null ? this.combatant.GameObject : this.contentObject;
				handler = content != null ? ObjectVariablesComponent.GetInChildren(content) : null;
			}
			return TextHelper.ReplaceSpecials(result, handler != null ? handler : ORK.Game.Variables);
		}
	}
}
