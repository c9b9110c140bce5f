using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Whether an offset is in the local space of a transform or in world space.
	/// </summary>
	public class LocalSpace : BaseData
	{
		[ORKEditorHelp("Local Space", "The offset is in the local space of the object.\n" +
			"If disabled, the offset is in world space.", "")]
		public bool local = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LocalSpace"/> class.
		/// </summary>
		public LocalSpace()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LocalSpace"/> class.
		/// </summary>
		/// <param name="local">The offset is in local space.</param>
		public LocalSpace(bool local)
		{
			this.local = local;
		}

		/// <summary>
		/// Reads the local space flag of old data, stored as "localSpace".
		/// </summary>
		/// <param name="data">The data.</param>
		public void Upgrade(DataObject data)
		{
			data.Get("localSpace", ref this.local);
		}

		/// <summary>
		/// Gets the position of a transform moved by an offset.
		/// </summary>
		/// <returns>The position.</returns>
		/// <param name="transform">The transform.</param>
		/// <param name="offset">The offset.</param>
		public Vector3 GetOffsetPosition(Transform transform, Vector3 offset)
		{
			return this.local ? transform.TransformPoint(offset) : transform.position + offset;
		}
	}
}
