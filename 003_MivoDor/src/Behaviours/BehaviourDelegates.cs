/*
 * Declares two callback signatures; GetColorFade receives both of its arguments by reference.
 */
namespace MivoDor.Behaviours
{
	public delegate void GetColorFade(ref float time, ref bool reverting);

	public delegate void SceneChangeInfoNotify(bool inOldScene, bool beforeFade, SceneLoadType loadType);
}
