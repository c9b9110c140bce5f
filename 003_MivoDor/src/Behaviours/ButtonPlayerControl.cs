using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A player control that moves the player's game object on the horizontal plane with the
	/// horizontal and vertical input keys of the player control settings.
	/// </summary>
	public class ButtonPlayerControl : MonoBehaviour
	{
		/// <summary>
		/// The plane the player moves on.
		/// </summary>
		public HorizontalPlaneType horizontalPlane = HorizontalPlaneType.XZ;


		/// <summary>
		/// Registers the player control.
		/// </summary>
		protected virtual void Start()
		{
			ORK.Control.AddPlayerControl(this);
		}

		/// <summary>
		/// Removes the player control.
		/// </summary>
		protected virtual void OnDestroy()
		{
			ORK.Control.RemovePlayerControl(this);
		}

		/// <summary>
		/// Moves the player with the input keys.
		/// </summary>
		protected virtual void Update()
		{
			PlayerControlSettings settings = ORK.GameControls.playerControl;
			float horizontal = ORK.InputKeys.Get(settings.horizontalKey).GetAxis();
			float vertical = ORK.InputKeys.Get(settings.verticalKey).GetAxis();
			if(horizontal != 0 || vertical != 0)
			{
				Vector3 direction = HorizontalPlaneType.XY == this.horizontalPlane ?
					new Vector3(horizontal, vertical, 0) : new Vector3(horizontal, 0, vertical);
				if(direction.magnitude > 1)
				{
					direction = direction.normalized;
				}
				this.transform.position += direction * settings.moveSpeed * Time.deltaTime;
				if(HorizontalPlaneType.XZ == this.horizontalPlane)
				{
					this.transform.LookAt(this.transform.position + direction);
				}
			}
		}
	}
}
