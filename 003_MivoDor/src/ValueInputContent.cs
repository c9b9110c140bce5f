using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A content with a text and value inputs.
	/// </summary>
	public class ValueInputContent : DialogueContent
	{
	}
}
