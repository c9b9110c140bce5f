using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Base of the camera controls: registered with the control handler while enabled, follows the
	/// camera control target (the player if no target is set), with transitions to new targets.
	/// </summary>
	public abstract class BaseCameraControl : MonoBehaviour
	{
		// target
		private GameObject cameraTarget;

		private Vector3 transitionStart;

		private float transitionTime = 0;

		private float transitionElapsed = 0;


		/// <summary>
		/// Registers the camera control.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Control.AddCameraControl(this);
		}

		/// <summary>
		/// Removes the camera control.
		/// </summary>
		protected virtual void OnDestroy()
		{
			ORK.Control.RemoveCameraControl(this);
		}

		/// <summary>
		/// Gets the game object the camera follows: the camera control target or the player.
		/// </summary>
		protected GameObject CameraTarget
		{
			get
			{
				if(this.cameraTarget != null)
				{
					return this.cameraTarget;
				}
				return ORK.Control.ControlledPlayer;
			}
		}

		/// <summary>
		/// Sets the camera control target.
		/// </summary>
		/// <param name="target">The target (null to follow the player).</param>
		/// <param name="transition">The transition to the new target (null for none).</param>
		public virtual void SetCameraControlTarget(GameObject target, CameraControlTargetTransition transition)
		{
			GameObject old = this.CameraTarget;
			this.cameraTarget = target;
			this.StartTransition(old, transition);
		}

		/// <summary>
		/// Resets the camera control target to the player.
		/// </summary>
		/// <param name="transition">The transition to the player (null for none).</param>
		public virtual void ResetCurrentCameraTarget(CameraControlTargetTransition transition)
		{
			this.SetCameraControlTarget(null, transition);
		}

		private void StartTransition(GameObject old, CameraControlTargetTransition transition)
		{
			if(transition != null && transition.time > 0 && old != null)
			{
				this.transitionStart = old.transform.position;
				this.transitionTime = transition.time;
				this.transitionElapsed = 0;
			}
			else
			{
				this.transitionTime = 0;
			}
		}

		/// <summary>
		/// A transition to a new target is running.
		/// </summary>
		public bool IsCameraTargetTransition
		{
			get { return this.transitionTime > 0; }
		}

		/// <summary>
		/// Gets the position the camera follows (moving from the old to the new target during a transition).
		/// </summary>
		/// <param name="delta">The time passed since the last frame.</param>
		protected Vector3 GetTargetPosition(float delta)
		{
			GameObject target = this.CameraTarget;
			Vector3 position = target != null ? target.transform.position : this.transform.position;
			if(this.transitionTime > 0)
			{
				this.transitionElapsed += delta;
				position = Vector3.Lerp(this.transitionStart, position, this.transitionElapsed / this.transitionTime);
				if(this.transitionElapsed >= this.transitionTime)
				{
					this.transitionTime = 0;
				}
			}
			return position;
		}
	}
}
