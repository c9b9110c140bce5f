using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A value input of a value input content.
	/// </summary>
	public abstract class BaseValueInput : BaseData
	{
	}
}
