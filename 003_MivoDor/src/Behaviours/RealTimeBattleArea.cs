using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A real time battle area: a real time battle runs while the player is within the area (the
	/// object's trigger), or while the player is in the scene when the object has no collider.
	/// </summary>
	public class RealTimeBattleArea : BaseConditionComponent
	{
		// in-game
		private bool started = false;


		/// <summary>
		/// The area is the whole scene (the object has no collider).
		/// </summary>
		public bool IsSceneArea()
		{
			return this.GetComponent<Collider>() == null && this.GetComponent<Collider2D>() == null;
		}

		/// <summary>
		/// Starts the real time battle of a scene area.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			if(this.IsSceneArea())
			{
				this.StartArea();
			}
		}

		/// <summary>
		/// Ends the real time battle of a scene area when the scene is left.
		/// </summary>
		protected virtual void OnDisable()
		{
			this.EndArea();
		}

		/// <summary>
		/// Starts the real time battle (if the conditions are valid and no battle is running).
		/// </summary>
		private void StartArea()
		{
			if(!this.started && !ORK.Battle.IsBattleRunning() && this.CheckConditions())
			{
				this.started = true;
				ORK.Battle.StartBattle(BattleSystemType.RealTime, null, true);
			}
		}

		/// <summary>
		/// Ends the real time battle (the player left the area) and sets the variables.
		/// </summary>
		private void EndArea()
		{
			if(this.started)
			{
				this.started = false;
				if(ORK.Battle.IsRealTimeArea())
				{
					ORK.Battle.EndBattle(BattleOutcome.LeaveArena);
				}
				this.SetVariables();
			}
		}

		private bool IsPlayer(GameObject other)
		{
			GameObject player = ORK.Game.GetPlayer();
			return player != null && other.transform.root == player.transform.root;
		}

		void OnTriggerEnter(Collider other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				this.StartArea();
			}
		}

		void OnTriggerExit(Collider other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				this.EndArea();
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				this.StartArea();
			}
		}

		void OnTriggerExit2D(Collider2D other)
		{
			if(this.IsPlayer(other.gameObject))
			{
				this.EndArea();
			}
		}
	}
}
