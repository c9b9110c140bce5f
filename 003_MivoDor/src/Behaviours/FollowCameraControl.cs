using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A camera control that follows the player (or the camera control target) with an offset,
	/// kept within camera borders.
	/// </summary>
	public class FollowCameraControl : BaseCameraControl
	{
		/// <summary>
		/// The offset of the camera to its target.
		/// </summary>
		public Vector3 offset = new Vector3(0, 10, -10);

		/// <summary>
		/// The camera looks at its target.
		/// </summary>
		public bool lookAt = true;


		/// <summary>
		/// Follows the target.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if(this.CameraTarget != null)
			{
				Vector3 position = this.GetTargetPosition(Time.deltaTime);
				CameraBorder border = CameraBorder.Get(position);
				if(border != null)
				{
					position = border.ClampPosition(position);
				}
				this.transform.position = position + this.offset;
				if(this.lookAt)
				{
					this.transform.LookAt(position);
				}
				if(border != null && border.setRotation)
				{
					Vector3 angles = this.transform.eulerAngles;
					angles.y = border.rotation;
					this.transform.eulerAngles = angles;
				}
			}
		}
	}
}
