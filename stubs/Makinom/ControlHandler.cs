// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// Blocks of the player and camera controls with their change notices, scene change notices and
	/// the global input ID.
	/// </summary>
	public class ControlHandler
	{
		private int blockPlayer = 0;

		private int blockCamera = 0;

		/// <summary>
		/// The global input ID that machines use.
		/// </summary>
		public int InputID
		{
			get;
			set;
		}

		/// <summary>
		/// Called with the change when the player control block changed.
		/// </summary>
		public event Action<int> BlockPlayerChanged;

		/// <summary>
		/// Called with the change when the camera control block changed.
		/// </summary>
		public event Action<int> BlockCameraChanged;

		/// <summary>
		/// Called before and after a scene change, in the old and in the new scene.
		/// </summary>
		public event Action<bool, bool> SceneChangeInfo;

		/// <summary>
		/// True while the player controls are blocked.
		/// </summary>
		public bool PlayerBlocked
		{
			get { return this.blockPlayer > 0; }
		}

		/// <summary>
		/// True while the camera controls are blocked.
		/// </summary>
		public bool CameraBlocked
		{
			get { return this.blockCamera > 0; }
		}

		/// <summary>
		/// Adds or removes player control blocks (never below none).
		/// </summary>
		/// <param name="add">The blocks to add (negative removes).</param>
		/// <param name="notify">Tells the change to the change notice.</param>
		public void SetBlockPlayer(int add, bool notify)
		{
			int oldValue = this.blockPlayer;
			this.blockPlayer = Math.Max(0, this.blockPlayer + add);
			if(notify && this.BlockPlayerChanged != null)
			{
				this.BlockPlayerChanged(this.blockPlayer - oldValue);
			}
		}

		/// <summary>
		/// Adds or removes camera control blocks (never below none).
		/// </summary>
		/// <param name="add">The blocks to add (negative removes).</param>
		/// <param name="notify">Tells the change to the change notice.</param>
		public void SetBlockCamera(int add, bool notify)
		{
			int oldValue = this.blockCamera;
			this.blockCamera = Math.Max(0, this.blockCamera + add);
			if(notify && this.BlockCameraChanged != null)
			{
				this.BlockCameraChanged(this.blockCamera - oldValue);
			}
		}

		/// <summary>
		/// Tells the scene change notice.
		/// </summary>
		/// <param name="inOldScene">True in the old scene, false in the newly loaded scene.</param>
		/// <param name="beforeFade">True before the screen fades.</param>
		public void FireSceneChangeInfo(bool inOldScene, bool beforeFade)
		{
			if(this.SceneChangeInfo != null)
			{
				this.SceneChangeInfo(inOldScene, beforeFade);
			}
		}
	}
}
