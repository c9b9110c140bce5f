using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Changes the camera while the player is within the trigger: the camera is placed at an object
	/// or a camera position (relative to the player or this object) and the camera controls are
	/// blocked; leaving the trigger ends the camera event.
	/// </summary>
	public class CameraEvent : MonoBehaviour
	{
		/// <summary>
		/// The main camera is used.
		/// </summary>
		public bool mainCamera = true;

		/// <summary>
		/// The camera is found by tag, otherwise by name.
		/// </summary>
		public bool cameraTag = false;

		/// <summary>
		/// The name or tag of the camera.
		/// </summary>
		public string cameraName = "";

		/// <summary>
		/// The camera event also starts while the player's control is blocked.
		/// </summary>
		public bool inBlockedControls = false;

		/// <summary>
		/// The camera is placed at an object.
		/// </summary>
		public bool onObject = false;

		/// <summary>
		/// The object the camera is placed at.
		/// </summary>
		public GameObject placementObject;

		/// <summary>
		/// The field of view when placed at an object.
		/// </summary>
		public float foV = 40;

		/// <summary>
		/// The camera position.
		/// </summary>
		public int camPosID = 0;

		/// <summary>
		/// The camera position is relative to this object, otherwise to the player.
		/// </summary>
		public bool useEventObject = false;

		/// <summary>
		/// The camera position is updated each frame (follows the player).
		/// </summary>
		public bool updatePosition = false;

		/// <summary>
		/// The camera looks at the player each frame.
		/// </summary>
		public bool lookAt = false;

		/// <summary>
		/// The camera is moved to the position over time.
		/// </summary>
		public bool interpolate = false;

		/// <summary>
		/// The interpolation of the move.
		/// </summary>
		public EaseType easeType = EaseType.Linear;

		/// <summary>
		/// The time in seconds of the move.
		/// </summary>
		public float time = 1;

		/// <summary>
		/// The camera is moved back to its former position when the event ends.
		/// </summary>
		public bool resetPosition = true;


		// in-game
		private Camera usedCamera;

		private bool active = false;

		private Vector3 startPosition;

		private Quaternion startRotation;

		private float startFoV;

		private Vector3 moveFrom;

		private Quaternion rotateFrom;

		private float elapsed = 0;


		private Camera FindCamera()
		{
			if(this.mainCamera)
			{
				return ORK.Game.Camera;
			}
			GameObject found = this.cameraTag ? GameObject.FindWithTag(this.cameraName) : GameObject.Find(this.cameraName);
			return found != null ? found.GetComponent<Camera>() : null;
		}

		/// <summary>
		/// Starts the camera event: blocks the camera controls and moves the camera.
		/// </summary>
		public void StartEvent()
		{
			if(!this.active)
			{
				this.usedCamera = this.FindCamera();
				if(this.usedCamera != null)
				{
					this.active = true;
					ORK.Control.SetBlockCamera(1, true);
					this.startPosition = this.usedCamera.transform.position;
					this.startRotation = this.usedCamera.transform.rotation;
					this.startFoV = this.usedCamera.fieldOfView;
					this.moveFrom = this.startPosition;
					this.rotateFrom = this.startRotation;
					this.elapsed = 0;
					this.Place(0);
				}
			}
		}

		/// <summary>
		/// Ends the camera event: the camera is moved back (if reset) and the camera controls are unblocked.
		/// </summary>
		public void EndEvent()
		{
			if(this.active)
			{
				this.active = false;
				if(this.resetPosition && this.usedCamera != null)
				{
					this.usedCamera.transform.position = this.startPosition;
					this.usedCamera.transform.rotation = this.startRotation;
					this.usedCamera.fieldOfView = this.startFoV;
				}
				this.usedCamera = null;
				ORK.Control.SetBlockCamera(-1, true);
			}
		}

		private void Place(float delta)
		{
			Vector3 position;
			Quaternion rotation;
			Transform target = null;
			if(this.onObject)
			{
				if(this.placementObject == null)
				{
					return;
				}
				position = this.placementObject.transform.position;
				rotation = this.placementObject.transform.rotation;
				this.usedCamera.fieldOfView = this.foV;
			}
			else
			{
				GameObject player = ORK.Game.GetPlayer();
				target = this.useEventObject ? this.transform : (player != null ? player.transform : null);
				if(target == null)
				{
					return;
				}
				CameraPosition cameraPosition = ORK.CameraPositions.Get(this.camPosID);
				position = cameraPosition.GetPosition(target);
				rotation = cameraPosition.GetRotation(target, position);
				if(cameraPosition.setFoV)
				{
					this.usedCamera.fieldOfView = cameraPosition.fieldOfView;
				}
			}
			if(this.interpolate && this.time > 0 && this.elapsed < this.time)
			{
				this.elapsed += delta;
				float t = Mathf.Clamp01(this.elapsed / this.time);
				position = Vector3.Lerp(this.moveFrom, position, t);
				rotation = Quaternion.Lerp(this.rotateFrom, rotation, t);
			}
			this.usedCamera.transform.position = position;
			this.usedCamera.transform.rotation = rotation;
			if(this.lookAt && target != null)
			{
				this.usedCamera.transform.LookAt(target);
			}
		}

		/// <summary>
		/// Updates the camera while the event is active.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if(this.active && this.usedCamera != null &&
				(this.updatePosition || this.lookAt || (this.interpolate && this.elapsed < this.time)))
			{
				this.Place(Time.deltaTime);
			}
		}

		/// <summary>
		/// Ends the camera event when the object is destroyed.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.active)
			{
				ORK.Control.RemoveCameraEvent(this);
			}
		}


		#region Triggers
		private bool IsPlayer(GameObject other)
		{
			GameObject player = ORK.Game.GetPlayer();
			return player != null && other.transform.root == player.transform.root;
		}

		private bool CanStart(GameObject other)
		{
			return this.IsPlayer(other) && (this.inBlockedControls || !ORK.Control.Blocked);
		}

		void OnTriggerEnter(Collider other)
		{
			if(this.CanStart(other.gameObject))
			{
				ORK.Control.AddCameraEvent(this);
			}
		}

		void OnTriggerExit(Collider other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				ORK.Control.RemoveCameraEvent(this);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(this.CanStart(other.gameObject))
			{
				ORK.Control.AddCameraEvent(this);
			}
		}

		void OnTriggerExit2D(Collider2D other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				ORK.Control.RemoveCameraEvent(this);
			}
		}
		#endregion
	}
}
