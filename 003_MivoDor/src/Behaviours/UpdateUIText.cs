using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Updates a text with variables, text codes and the content (name, description, status values)
	/// of a combatant (the player, a group member or the combatant of a game object).
	/// </summary>
	public class UpdateUIText : BaseUpdateUI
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
		/// Where the variables of variable text codes come from.
		/// </summary>
		public UIVariableOrigin variableOrigin = UIVariableOrigin.Global;

		/// <summary>
		/// The object variables (variable origin Object).
		/// </summary>
		public ObjectVariablesComponent objectVariablesComponent;

		/// <summary>
		/// Whether the text can be updated.
		/// </summary>
		protected override bool CanUpdateUI()
		{
			return this.textComponent != null;
		}

		/// <summary>
		/// Updates the text.
		/// </summary>
		protected override void UpdateUI()
		{
			this.textComponent.text = this.GetText();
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
