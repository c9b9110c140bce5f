using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace MivoDor.Tests
{
	public class InteractionTests
	{
		/// <summary>
		/// A game event asset setting the game variable "started" to the value.
		/// </summary>
		private static ORKGameEvent SetVariableEvent(string value)
		{
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "started";
			variable.stringValue = value;
			change.change.change = new VariableChange[] { variable };
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { change };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			return asset;
		}

		/// <summary>
		/// Spawns the player at the origin with a rigidbody and a collider.
		/// </summary>
		private static GameObject SpawnPlayer()
		{
			new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
			ORK.Game.PlayerHandler.SpawnPlayer(0);
			GameObject player = ORK.Game.GetPlayer();
			player.AddComponent<Rigidbody>();
			player.AddComponent<SphereCollider>().radius = 0.5f;
			return player;
		}

		[Fact]
		public void AutoInteractionsStartInSceneReachedThroughDoor()
		{
			TestGame.Start();
			GameObject player = InteractionTests.SpawnPlayer();
			int music = ORK.MusicClips.Add();
			ReferenceAssetSource<AudioClip> source = new ReferenceAssetSource<AudioClip>();
			source.asset = AudioClip.Create("Cave", 44100 * 60, 2, 44100, false);
			ORK.MusicClips.Get(music).clip.settings = source;
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> cave = delegate(Scene scene, LoadSceneMode mode)
			{
				new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
				EventInteraction intro = new GameObject("Intro").AddComponent<EventInteraction>();
				intro.startType = EventStartType.Auto;
				intro.eventAsset = InteractionTests.SetVariableEvent("intro");
				MusicPlayer player = new GameObject("Music").AddComponent<MusicPlayer>();
				player.startType = EventStartType.Auto;
				player.musicID = music;
			};
			SceneManager.sceneLoaded += cave;
			try
			{
				GameObject door = new GameObject("Door");
				door.transform.position = new Vector3(0, 0, 3);
				door.AddComponent<BoxCollider>().isTrigger = true;
				SceneChanger changer = door.AddComponent<SceneChanger>();
				changer.startType = EventStartType.OnEnter;
				changer.target[0].sceneName = "Cave";
				TestGame.Frames(2);
				player.transform.position = new Vector3(0, 0, 3);
				TestGame.Frames(30, 0.1f);

				Assert.Equal("Cave", SceneManager.GetActiveScene().name);
				Assert.Equal("intro", ORK.Game.Variables.GetString("started"));
				Assert.Same(ORK.MusicClips.Get(music), ORK.Audio.GetMusicChannel(0).Current);
			}
			finally
			{
				SceneManager.sceneLoaded -= cave;
			}
		}
	}
}
