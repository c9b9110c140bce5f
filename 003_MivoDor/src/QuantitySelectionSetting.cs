using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A quantity selection.
	/// </summary>
	public class QuantitySelectionSetting : BaseLanguageData
	{
	}
}
