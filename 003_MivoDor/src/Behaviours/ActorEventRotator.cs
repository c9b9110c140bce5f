using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Rotates an actor of an event over time: by a rotation (interpolated) or with a rotation speed.
	/// </summary>
	public class ActorEventRotator : MonoBehaviour
	{
		// rotation
		private Transform target;

		private float time = 0;

		private float elapsed = 0;

		private Vector3 start;

		private Vector3 change;

		private bool useSpeed = false;


		/// <summary>
		/// Rotates a transform by a rotation over time.
		/// </summary>
		/// <param name="target">The transform.</param>
		/// <param name="time">The time in seconds.</param>
		/// <param name="rotation">The rotation that is added (euler angles).</param>
		/// <param name="interpolation">The interpolation.</param>
		public void Rotation(Transform target, float time, Vector3 rotation, EaseType interpolation)
		{
			this.Begin(target, time, rotation, false);
		}

		/// <summary>
		/// Rotates a transform with a rotation speed (euler angles per second) for a time.
		/// </summary>
		/// <param name="target">The transform.</param>
		/// <param name="time">The time in seconds.</param>
		/// <param name="speed">The rotation per second (euler angles).</param>
		public void Rotation(Transform target, float time, Vector3 speed)
		{
			this.Begin(target, time, speed, true);
		}

		private void Begin(Transform target, float time, Vector3 change, bool useSpeed)
		{
			this.target = target;
			this.time = time;
			this.elapsed = 0;
			this.start = target.eulerAngles;
			this.change = change;
			this.useSpeed = useSpeed;
			if(time <= 0)
			{
				if(!useSpeed)
				{
					target.eulerAngles = this.start + change;
				}
				this.target = null;
			}
		}

		/// <summary>
		/// Runs the rotation.
		/// </summary>
		protected virtual void Update()
		{
			if(this.target != null)
			{
				float delta = Mathf.Min(Time.deltaTime, this.time - this.elapsed);
				this.elapsed += delta;
				if(this.useSpeed)
				{
					this.target.eulerAngles += this.change * delta;
				}
				else
				{
					this.target.eulerAngles = this.start + this.change * (this.elapsed / this.time);
				}
				if(this.elapsed >= this.time)
				{
					this.target = null;
				}
			}
		}
	}
}
