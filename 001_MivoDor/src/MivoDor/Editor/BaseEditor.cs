using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Node change delegate.
	/// </summary>
	public delegate BaseNode[] NodeChange (BaseNode node);
}
