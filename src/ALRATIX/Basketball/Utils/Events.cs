/*
 * Provides a static event hub for the shooting flow. Each args class carries read-only values set
 * once in its constructor. Each On method raises its matching delegate only when at least one
 * handler is attached, so raising with no subscribers does nothing. Because the delegates are
 * static fields, a handler stays attached across scene changes until it is removed with -=.
 */
using System;
namespace ALRATIX.Basketball.Utils{
	#region ShootInit
	public class ShootInitArgs: EventArgs {}

	#endregion

	#region ShootBall
	public class ShootBallArgs: EventArgs{
		public ShootBallArgs(bool changePosition){
			ChangePlayerPosition = changePosition;
		}
		public bool ChangePlayerPosition {get; private set;}
	}
	#endregion

	#region BallHooped
	public class BallHoopedArgs: EventArgs{
		public BallHoopedArgs(bool status){
			IsHooped = status;
		}
		public bool IsHooped {get; private set;}
	}
	#endregion

	#region SpawnBall
	public class SpawnBallArgs: EventArgs{
		public SpawnBallArgs(bool isPerfectStreak){
			IsPerfectStreak = isPerfectStreak;
		}
		public bool IsPerfectStreak {get;private set;}
	}

	#endregion
	#region ScoreBoard
	public class ScoreBoardArgs: EventArgs{
		/// <summary>
		/// isGameEnd is optional and defaults to false when omitted.
		/// </summary>
		public ScoreBoardArgs(int remainingCount, int streakCount, bool isTimerMode, bool isGameEnd = false){
			RemainingShots = remainingCount;
			IsTimerMode = isTimerMode;
			StreakCount = streakCount;
			IsGameEnd = isGameEnd;
		}

		public int StreakCount {get; private set;}
		public int RemainingShots {get; private set;}
		public bool IsTimerMode {get; private set;}
		public bool IsGameEnd {get; private set;}
	}
	#endregion
	public static class Events{
		/// <summary>
		/// These are plain delegate fields, so assigning with = replaces every handler already
		/// attached; subscribe with +=.
		/// </summary>
		public static EventHandler<ShootInitArgs> ShootInit;
		public static EventHandler<ShootBallArgs> ShootBall;
		public static EventHandler<BallHoopedArgs> BallHooped;
		public static EventHandler<SpawnBallArgs> SpawnBall;
		public static EventHandler<ScoreBoardArgs> ScoreBoardUpdate;

		/// <summary>
		/// The null check is needed because invoking a delegate that has no handlers throws a
		/// NullReferenceException.
		/// </summary>
		public static void OnShootInit(object sender, ShootInitArgs args){
			if(ShootInit != null)
				ShootInit(sender, args);
		}

		public static void OnShootBall(object sender, ShootBallArgs args){
			if(ShootBall != null)
				ShootBall(sender, args);
		}

		public static void OnBallHooped(object sender, BallHoopedArgs args){
			if(BallHooped != null)
				BallHooped(sender, args);
		}

		public static void OnSpawnBall(object sender, SpawnBallArgs args){
			if(SpawnBall != null)
				SpawnBall(sender, args);
		}

		public static void OnScoreBoardUpdate(object sender, ScoreBoardArgs args){
			if(ScoreBoardUpdate != null)
				ScoreBoardUpdate(sender, args);
		}
	}
}
