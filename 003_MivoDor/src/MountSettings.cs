using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Mounts a game object on a target: placed at an offset and optionally made a child.
	/// </summary>
	public class MountSettings : BaseData
	{
		/// <summary>
		/// The object becomes a child of the target.
		/// </summary>
		[ORKEditorHelp("Mount", "The object is mounted (made a child) of the target.", "")]
		public bool mount = true;

		/// <summary>
		/// The offset to the target's position.
		/// </summary>
		[ORKEditorHelp("Offset", "The offset added to the target's position.", "")]
		public Vector3 offset = Vector3.zero;

		/// <summary>
		/// Creates the mount settings.
		/// </summary>
		public MountSettings()
		{
		}

		/// <summary>
		/// Places the object at the target (with the offset) and mounts it.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="obj">The mounted object.</param>
		public void MountTo(Transform target, Transform obj)
		{
			obj.position = target.position + this.offset;
			if(this.mount)
			{
				obj.SetParent(target);
			}
		}
	}
}
