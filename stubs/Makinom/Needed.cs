// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// Whether all or only one of several conditions must be met.
	/// </summary>
	public enum Needed { All, One }
}
