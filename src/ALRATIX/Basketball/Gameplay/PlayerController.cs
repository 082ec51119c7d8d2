/*
 * Tracks the turns, score and streak for one game and announces each change through Events. In
 * time-attack mode, Initialize starts a repeating TimerDecay that counts remainingTurns down once
 * a second. In other modes remainingTurns counts balls, spent in DeatachAndShoot and given back on
 * a hoop. OnBallHooped updates score and streak, requests the next ball and publishes the
 * scoreboard, flagging game end when remainingTurns reaches zero.
 */
using UnityEngine;

using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.Gameplay
{
	public class PlayerController : MonoBehaviour {
		#region Private Variables
		private int streakCount;
		private int totalTurns;
		private int totalScore;

		private int remainingTurns;

		private int turnsPerPos = Configs.TURNS_PER_SHOOT_POSITION;

		private bool isTimerMode;

		private Animator animator;
		#endregion

		#region Unity callbacks
		// Use this for initialization
		void Start () 
		{
			Events.ShootInit += ShootInit;
			Events.BallHooped += OnBallHooped;

			animator = GetComponent<Animator>();
		}

		void OnDestroy()
		{
			Events.ShootInit -= ShootInit;
			Events.BallHooped -= OnBallHooped;
		}
		#endregion

		public void Initialize(GameMode mode)
		{
			isTimerMode = mode == GameMode.TimeAttack;
			if(isTimerMode)
			{
				InvokeRepeating("TimerDecay", 0f, 1f);
			}

			// The GameMode value itself supplies the starting count of balls or seconds.
			remainingTurns = (int)mode;
			totalScore = totalTurns = streakCount = 0;
			Events.OnSpawnBall(null, new SpawnBallArgs(streakCount >= Configs.TURNS_FOR_PERFECT_SHOOT));
			Events.OnScoreBoardUpdate(null, new ScoreBoardArgs(remainingTurns, streakCount, isTimerMode));
		}

		public void ChangePosition(Vector3 position, Vector3 targetPosition)
		{
			transform.position = position;
			// Levelling the look target to the player's height makes LookAt turn only around the
			// vertical axis.
			targetPosition.y = position.y;
			transform.LookAt(targetPosition);
		}

		#region Event Listeners
		private void ShootInit(object sender, ShootInitArgs args)
		{
			animator.SetBool("takeAim", true);
		}

		private void OnBallHooped(object sender, BallHoopedArgs args)
		{
			if(args.IsHooped)
			{
				totalScore++;
				streakCount++;

				// In ball mode a hoop refunds the ball spent on the shot, so only misses use up
				// balls.
				if(!isTimerMode)
				{
					remainingTurns++;
				}
			}
			else
			{
				streakCount = 0;
			}
			
			Events.OnSpawnBall(null, new SpawnBallArgs(streakCount >= Configs.TURNS_FOR_PERFECT_SHOOT));

			Events.OnScoreBoardUpdate(null, new ScoreBoardArgs(remainingTurns, totalScore, isTimerMode, remainingTurns == 0));
		}
		#endregion

		private void DeatachAndShoot()
		{
			// Remove ball from player
			animator.SetBool("takeAim", false);

			totalTurns++;

			if(!isTimerMode)
			{
				remainingTurns--;
				Events.OnScoreBoardUpdate(null, new ScoreBoardArgs(remainingTurns, totalScore, isTimerMode));
			}

			// Every turnsPerPos-th shot asks to move to the next shoot position. For example, with
			// 5 the 5th, 10th and 15th shots move.
			Events.OnShootBall(null, new ShootBallArgs(totalTurns % turnsPerPos == 0));
		}

		private void TimerDecay()
		{
			remainingTurns--;

			// Stops the one-second repeat once time runs out; the update below then reports game
			// end.
			if(remainingTurns <= 0)
			{
				CancelInvoke("TimerDecay");
			}

			Events.OnScoreBoardUpdate(null, new ScoreBoardArgs(remainingTurns, totalScore, isTimerMode, remainingTurns == 0));
		}
	}
}
