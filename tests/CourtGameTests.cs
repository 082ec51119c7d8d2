/*
 * Drives the Court scene with text scripts of timed waits and host events such as trigger entries,
 * floor hits, button presses, key presses and GUI clicks, then checks the lines drawn in the last
 * GUI pass, counts of output lines such as "sound: bounce", and component fields. Each test starts
 * the scene once with Start and an opening script, and most continue the same game with Run, so
 * later steps see the state that earlier steps left. The script constants build on each other:
 * Basket is Throw followed by the ball entering the hoop, and Countdown waits out the opening
 * countdown before any input.
 */
using UnityEngine;
using Example;
using Xunit;

namespace Tests
{
	public class CourtGameTests : Play
	{
		/// <summary>
		/// The first test finds the "Starts in:" label gone and both controls on by 5.1 seconds, so
		/// 5.2 seconds leaves the player free to act.
		/// </summary>
		private const string Countdown = "wait 5.2";
		/// <summary>
		/// Each Throw holds the button for the same 0.5 seconds, which the pick-up test shows
		/// charges power to about 0.52 in the medium2 tier. The final 0.1 seconds lets the release
		/// take effect.
		/// </summary>
		private const string Throw = "\nenter Camera Rack\nleave Camera Rack\npress\nwait 0.5\nrelease\nwait 0.1";
		/// <summary>
		/// This scores 2 with the player inside the Zone and 3 outside it, as the two-versus-three
		/// test checks.
		/// </summary>
		private const string Basket = Throw + "\nenter Ball(Clone) Hoop1";

		private static Score Scoreboard
		{
			get { return Find<Score>("Scoreboard"); }
		}

		#region Jobs
		[Fact]
		public void CountdownRunsFiveSecondsWithMovingAndLookingOff()
		{
			Start(Scenes.Court, "wait 0.1");
			Assert.Contains("label Starts in:", GUI.shown);
			Assert.Contains("label 05", GUI.shown);
			Assert.False(Find<CharacterMotor>("Player").enabled || Find<MouseLook>("Player").enabled);
			Run("wait 4");
			Assert.Contains("label 01", GUI.shown);
			Run("wait 1");
			Assert.DoesNotContain("label Starts in:", GUI.shown);
			Assert.True(Find<CharacterMotor>("Player").enabled && Find<MouseLook>("Player").enabled);
			Assert.Equal(1, Count("sound: countdown"));
		}

		[Fact]
		public void RoundClockRunsThirtyThenSixtyOneSecondsThenTheGameIsOver()
		{
			Start(Scenes.Court, "wait 20");
			HUD hud = Find<HUD>("HUD");
			// timerGame holds the clock's seconds. It is two digits at 20 s and a zero-padded
			// single digit at 28 s. At 40 s it is between 50 and 60 and the minutes read 00, so
			// the seconds wrapped past zero in between.
			Assert.Contains("label 01:" + (int)hud.timerGame, GUI.shown);
			Run("wait 8");
			Assert.Contains("label 01:0" + (int)hud.timerGame, GUI.shown);
			Run("wait 12");
			Assert.InRange(hud.timerGame, 50f, 60f);
			Assert.Contains("label 00:" + (int)hud.timerGame, GUI.shown);
			Assert.Equal(0, Count("sound: warning"));
			// Entering the rack first means the game ends with the player at the balls, and game
			// over must still leave inHand false and both controls off.
			Run("enter Camera Rack\nwait 56");
			Assert.True(hud.gameOver);
			Assert.False(Find<Shoot>("Camera").inHand || Find<CharacterMotor>("Player").enabled || Find<MouseLook>("Player").enabled);
			Assert.False(Find<AudioSource>("Camera").isPlaying);
			Assert.Equal(1, Count("sound: warning"));
		}

		[Fact]
		public void APickedUpBallIsChargedAndThrownWithThePowerOfItsTier()
		{
			Start(Scenes.Court, Countdown);
			Assert.Contains("label Pick Up a Ball", GUI.shown);
			Assert.Contains("label 10", GUI.shown);
			Run("enter Camera Rack\nleave Camera Rack\npress\nwait 0.5");
			Shoot shoot = Find<Shoot>("Camera");
			Assert.DoesNotContain("label Pick Up a Ball", GUI.shown);
			Assert.Equal(0.52f, shoot.power, 3);
			Run("release\nwait 0.1");
			Assert.True(shoot.medium2 && !shoot.low && !shoot.low2 && !shoot.medium && !shoot.high && !shoot.high2);
			Assert.Equal(0f, shoot.power);
			Assert.False(shoot.inHand);
			// The release also zeroes power. With a step of 0.02 seconds this expected velocity
			// would be (0, 20, 28).
			Assert.Equal(new Vector3(0f, 1000f, 1400f) * Time.fixedDeltaTime, Find<Rigidbody>("Ball(Clone)").velocity);
			// AngleAxis(90, up) is (0, 0.707, 0, 0.707), which turns the camera's forward from (0,
			// 0, 1) to (1, 0, 0). After the turn the 10 label is no longer drawn.
			Find("Camera").transform.rotation = Quaternion.AngleAxis(90f, Vector3.up);
			Run("wait 0.1");
			Assert.DoesNotContain("label 10", GUI.shown);
		}

		[Fact]
		public void ABasketScoresTwoInsideTheZoneAndThreeOutside()
		{
			Start(Scenes.Court, Countdown + "\nenter Player Zone" + Basket);
			Assert.Equal(2, Scoreboard.score);
			Assert.Contains("label 2", GUI.shown);
			Assert.Contains("sound: swish", Output);
			Run("leave Player Zone\nwait 3.1" + Basket);
			Assert.Equal(5, Scoreboard.score);
			Assert.Contains("label 3", GUI.shown);
		}

		[Fact]
		public void TheFloorCountsABallOnceSoundsFourBouncesAndAMissEndsTheCombo()
		{
			Start(Scenes.Court, Countdown + Basket + "\nwait 3" + Basket + Throw);
			Assert.Equal(2, Scoreboard.counterx3);
			// The third Throw never enters the hoop. Its five floor hits count once in
			// counterBalls and sound only four bounces, and this miss drops counterx3 from 2 to 0.
			Run("hit Ball(Clone) Floor\nhit Ball(Clone) Floor\nhit Ball(Clone) Floor\nhit Ball(Clone) Floor\nhit Ball(Clone) Floor");
			Assert.Equal(1, Scoreboard.counterBalls);
			Assert.Equal(4, Count("sound: bounce"));
			Assert.Equal(0, Scoreboard.counterx3);
		}

		[Fact]
		public void BasketsInARowShowTheX2AndX3BannersThenTheBallsBurnUntilAMiss()
		{
			Start(Scenes.Court, Countdown + Basket + "\nwait 3" + Basket + "\nwait 0.1");
			Assert.Contains("texture x2", GUI.shown);
			Run("wait 3" + Basket + "\nwait 0.1");
			Assert.Contains("texture x3", GUI.shown);
			Assert.Equal(2, Count("sound: combo"));
			Assert.True(Scoreboard.x2 == 1 && Scoreboard.x3 == 1);
			// With the x3 streak active, the next throw spawns a flame and plays fire. A floor hit
			// then breaks the streak, so the throw after it has no flame.
			Run(Throw + "\nwait 0.4");
			Assert.NotNull(Find("Flame(Clone)"));
			Assert.Contains("sound: fire", Output);
			Run("hit Ball(Clone) Floor\nwait 5" + Throw + "\nwait 0.4");
			Assert.Null(Find("Flame(Clone)"));
		}

		[Fact]
		public void OTogglesTheOptionsAndTheBoardHidesMeanwhile()
		{
			// The first O hides the board texture and the options hint, and the second O brings
			// the board back.
			Start(Scenes.Court, Countdown + "\nkey O\nwait 0.1");
			Assert.DoesNotContain("texture tablero", GUI.shown);
			Assert.DoesNotContain("label Press O for Options", GUI.shown);
			Run("key O\nwait 0.1");
			Assert.Contains("texture tablero", GUI.shown);
		}

		[Fact]
		public void TheScoreScreenShowsCombosBonusAndTotalAndTryAgainStartsOver()
		{
			Start(Scenes.Court, Countdown + Basket + "\nwait 3" + Basket + "\nwait 3" + Basket + "\nwait 90");
			int bonus = Mathf.FloorToInt(Find<HUD>("HUD").timerParaBonificacion);
			// Three baskets outside the Zone make 9. The total of 14 plus the bonus is those 9
			// plus 5, matching one x2 combo worth 2 and one x3 combo worth 3.
			Assert.Equal(new[] {"label 1       (2)", "label 1       (3)", "label " + bonus, "label 9", "label " + (14 + bonus) + " Pts", "button Try Again!"}, GUI.shown.GetRange(GUI.shown.Count - 6, 6));
			Run("click Try Again!\nwait 0.1");
			Assert.False(Find<HUD>("HUD").gameOver);
			Assert.Equal(0, Scoreboard.score);
			Assert.Contains("label Starts in:", GUI.shown);
		}

		[Fact]
		public void ABallEnteringTheBoardPlaysTheBeat()
		{
			Start(Scenes.Court, Countdown + "\nenter Player Board" + Throw + "\nenter Ball(Clone) Board");
			Assert.Equal(1, Count("sound: beat"));
		}
		#endregion

		#region Rules
		[Theory]
		[InlineData(8, "label 12", "label 20 Pts")]
		[InlineData(5, "label 0", "label 5 Pts")]
		public void TheTimeBonusCountsOnlyAboveFivePoints(int score, string bonus, string total)
		{
			Start(Scenes.Court, Countdown);
			HUD hud = Find<HUD>("HUD");
			// This forces game over with a bonus timer of 12.5, which floors to 12.
			hud.gameOver = true;
			hud.timerParaBonificacion = 12.5f;
			Scoreboard.score = score;
			// Score 8 gets the 12 bonus for a total of 20, while score 5 gets 0 and stays at 5.
			// The score screen is drawn within 4.1 seconds.
			Run("wait 4.1");
			Assert.Contains(bonus, GUI.shown);
			Assert.Contains(total, GUI.shown);
		}

		[Theory]
		[InlineData(7, "label 007")]
		[InlineData(42, "label 042")]
		public void TheBoardPadsTheScoreToThreeDigits(int score, string label)
		{
			Start(Scenes.Court, Countdown);
			// The board shows 7 as 007 and 42 as 042.
			Scoreboard.score = score;
			Run("wait 0.1");
			Assert.Contains(label, GUI.shown);
		}

		[Fact]
		public void ABallScoresOnceAndNeverAfterTouchingTheFloor()
		{
			// The ball leaving and re-entering the hoop adds nothing to the first basket's 3. A
			// ball that touches the floor before entering the hoop also adds nothing.
			Start(Scenes.Court, Countdown + Basket + "\nleave Ball(Clone) Hoop1\nenter Ball(Clone) Hoop1");
			Assert.Equal(3, Scoreboard.score);
			Run(Throw + "\nhit Ball(Clone) Floor\nenter Ball(Clone) Hoop1");
			Assert.Equal(3, Scoreboard.score);
		}
		#endregion
	}
}
