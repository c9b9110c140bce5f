using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Changes the scene when the interaction starts: fades out, loads the target scenes, places the
	/// player at the target (e.g. a spawn point) and fades in again.
	/// The game object is kept while the scene changes and destroyed afterwards.
	/// </summary>
	public class SceneChanger : BaseInteraction
	{
		/// <summary>
		/// The target scenes; the player is placed at the first target.
		/// </summary>
		public SceneTarget[] target = new SceneTarget[] { new SceneTarget() };

		/// <summary>
		/// The audio clip played when the scene change starts.
		/// </summary>
		public AudioClip audioClip;

		/// <summary>
		/// The volume of the audio clip (0-1).
		/// </summary>
		public float volume = 1;

		/// <summary>
		/// The scene changes after the audio clip finished.
		/// </summary>
		public bool waitForAudio = false;

		/// <summary>
		/// The scenes whose scene data is removed (current and/or next scene).
		/// </summary>
		public SceneChangeClear clear = SceneChangeClear.None;

		/// <summary>
		/// Item drops are removed.
		/// </summary>
		public bool clearDrops = false;

		/// <summary>
		/// Collected items are removed (they can be collected again).
		/// </summary>
		public bool clearCollects = false;

		/// <summary>
		/// Finished battles are removed (they can be fought again).
		/// </summary>
		public bool clearBattles = false;

		/// <summary>
		/// The stored scene position is removed.
		/// </summary>
		public bool clearPosition = false;

		/// <summary>
		/// The stored spawned combatants are removed.
		/// </summary>
		public bool clearSpawner = false;

		/// <summary>
		/// The screen fades out before the scene changes.
		/// </summary>
		public bool useFadeOut = true;

		/// <summary>
		/// The fade out settings.
		/// </summary>
		public FadeColorSettings fadeOut = new FadeColorSettings(0.5f, 0.0f, 1.0f);

		/// <summary>
		/// The screen fades in after the scene changed.
		/// </summary>
		public bool useFadeIn = true;

		/// <summary>
		/// The control is only given back after the fade in finished.
		/// </summary>
		public bool waitFaidIn = false;

		/// <summary>
		/// The fade in settings.
		/// </summary>
		public FadeColorSettings fadeIn = new FadeColorSettings(0.5f, 1.0f, 0.0f);


		// in-game
		private bool changing = false;

		private bool newGame = false;

		private DataObject loadData = null;


		/// <summary>
		/// The type of the interaction.
		/// </summary>
		public override InteractionType Type
		{
			get { return InteractionType.SceneChange; }
		}

		/// <summary>
		/// Uses the scene changer to load the new game scene; the game's start event is started
		/// after the scene was loaded.
		/// </summary>
		public void NewGameScene()
		{
			this.newGame = true;
			this.target = new SceneTarget[] { new SceneTarget(ORK.MainMenu.newGameScene, 0) };
		}

		/// <summary>
		/// Uses the scene changer to load a save game: the save game's data is loaded after the scene was loaded.
		/// </summary>
		/// <param name="scene">The scene of the save game.</param>
		/// <param name="data">The save game's data.</param>
		/// <param name="spawnID">The spawn point the player is placed at (-1 keeps the saved position).</param>
		public void LoadSaveGame(string scene, DataObject data, int spawnID)
		{
			this.loadData = data;
			this.target = new SceneTarget[] { new SceneTarget(scene, spawnID) };
			this.StartEvent(null);
		}

		/// <summary>
		/// Checks if the scene can be changed (not already changing, a target scene exists).
		/// </summary>
		/// <returns><c>true</c> if the scene can be changed.</returns>
		/// <param name="startingObject">The starting object.</param>
		public override bool CanInteract(GameObject startingObject)
		{
			return !this.changing && this.HasTarget() && base.CanInteract(startingObject);
		}

		private bool HasTarget()
		{
			for(int i = 0; i < this.target.Length; i++)
			{
				if(this.target[i] != null && this.target[i].Exists)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Starts the scene change.
		/// </summary>
		/// <returns><c>true</c> if the scene change started.</returns>
		/// <param name="startingObject">The starting object (not used).</param>
		public override bool StartEvent(GameObject startingObject)
		{
			if(this.changing || !this.HasTarget())
			{
				return false;
			}
			this.changing = true;
			ORK.Control.SetChangingScene(1);
			this.DontDestroy();
			this.StartCoroutine(this.ChangeScene());
			return true;
		}

		private IEnumerator ChangeScene()
		{
			SceneLoadType loadType = this.newGame ? SceneLoadType.NewGame :
				(this.loadData != null ? SceneLoadType.LoadGame : SceneLoadType.SceneChange);
			ORK.Control.FireSceneChangeInfo(true, true, loadType);

			// audio
			if(this.audioClip != null)
			{
				AudioSource source = this.GetComponent<AudioSource>();
				if(source == null)
				{
					source = this.gameObject.AddComponent<AudioSource>();
				}
				source.PlayOneShot(this.audioClip, this.volume);
				if(this.waitForAudio)
				{
					yield return new WaitForSeconds(this.audioClip.length);
				}
			}

			// fade out
			if(this.useFadeOut)
			{
				ORK.GUI.ScreenFader.FadeScreen(this.fadeOut);
				yield return new WaitForSeconds(this.fadeOut.time);
			}
			ORK.Control.FireSceneChangeInfo(true, false, loadType);

			// scene data
			string current = SceneManager.GetActiveScene().name;
			if(SceneChangeClear.Current == this.clear || SceneChangeClear.Both == this.clear)
			{
				this.ClearScene(current);
			}
			if(SceneChangeClear.Next == this.clear || SceneChangeClear.Both == this.clear)
			{
				for(int i = 0; i < this.target.Length; i++)
				{
					if(this.target[i] != null && this.target[i].Exists)
					{
						this.ClearScene(this.target[i].GetSceneName());
					}
				}
			}

			// load scenes
			SceneTarget spawnTarget = null;
			for(int i = 0; i < this.target.Length; i++)
			{
				if(this.target[i] != null && this.target[i].Exists)
				{
					if(spawnTarget == null)
					{
						spawnTarget = this.target[i];
					}
					this.target[i].LoadScene();
				}
			}
			for(int i = 0; i < this.target.Length; i++)
			{
				while(this.target[i] != null && this.target[i].Exists && !this.target[i].IsLoaded)
				{
					yield return null;
				}
			}
			ORK.Control.FireSceneChangeInfo(false, true, loadType);

			// place the player
			if(this.loadData != null)
			{
				ORK.Game.Running = true;
				ORK.SaveGame.Loaded(this.loadData);
			}
			if(spawnTarget != null)
			{
				spawnTarget.SpawnPlayer();
			}
			if(this.newGame)
			{
				ORK.GlobalEvents.InitGlobalEvents();
				ORK.Game.CallStartEvent();
			}

			// fade in
			if(this.useFadeIn)
			{
				ORK.GUI.ScreenFader.FadeScreen(this.fadeIn);
				if(this.waitFaidIn)
				{
					yield return new WaitForSeconds(this.fadeIn.time);
				}
			}
			ORK.Control.FireSceneChangeInfo(false, false, loadType);
			ORK.Control.SetChangingScene(-1);
			this.SetVariables();
			this.changing = false;
			GameObject.Destroy(this.gameObject);
		}

		private void ClearScene(string sceneName)
		{
			ORK.Game.Scene.ClearScene(sceneName, this.clearDrops, this.clearCollects,
				this.clearBattles, this.clearPosition, this.clearSpawner);
		}

		/// <summary>
		/// Ends the scene change when the game object is destroyed while changing.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(this.changing)
			{
				this.changing = false;
				ORK.Control.SetChangingScene(-1);
			}
		}
	}
}
