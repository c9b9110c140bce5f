using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Describes a status value change source.
	/// </summary>
	public class StatusValueChangeSource
	{
		/// <summary>
		/// The source.
		/// </summary>
		public IStatusValueChangeSource source;
		/// <summary>
		/// The combatant.
		/// </summary>
		public Combatant combatant;
		/// <summary>
		/// The optional game object the flying text should be shown on.
		/// </summary>
		public GameObject flyingTextTargetObject;

		/// <summary>
		/// The local variables.
		/// </summary>
		public VariableHandler localVariables;
		/// <summary>
		/// The selected data.
		/// </summary>
		public SelectedDataHandler selectedData;

		/// <summary>
		/// The attack attribute.
		/// </summary>
		public AttackSubAttribute attackAttribute;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusValueChangeSource"/> class.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="combatant">The combatant.</param>
		public StatusValueChangeSource(IStatusValueChangeSource source, Combatant combatant)
		{
			// Only the source and the combatant are set here. The flying text object, variables,
			// selected data and attack attribute stay null.
			this.source = source;
			this.combatant = combatant;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusValueChangeSource"/> class.
		/// </summary>
		/// <param name="source">The source.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="flyingTextTargetObject">The flying text target object.</param>
		/// <param name="localVariables">The local variables.</param>
		/// <param name="selectedData">The selected data.</param>
		public StatusValueChangeSource(
			IStatusValueChangeSource source,
			Combatant combatant,
			GameObject flyingTextTargetObject,
			VariableHandler localVariables,
			SelectedDataHandler selectedData)
		{
			// Local variables passed in here are written to by StatusValueChangeEvent. It sets
			// "change", "oldValue" and "newValue" on this same handler.
			this.source = source;
			this.combatant = combatant;
			this.flyingTextTargetObject = flyingTextTargetObject;
			this.localVariables = localVariables;
			this.selectedData = selectedData;
		}
	}
}
