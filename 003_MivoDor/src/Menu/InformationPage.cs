using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A page of information.
	/// </summary>
	public class InformationPage : BaseData
	{
	}
}
