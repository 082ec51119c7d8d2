/*
 * Drives the game's main scene through scripted input lines (waits, clicks, flicks, trigger
 * entries and floor hits) and then checks labels, scene objects, saved preferences and captured
 * console lines. Each test starts a fresh host through the Play base class, usually with one of
 * the script constants as a prefix to reach a menu or a round. Further script is fed with Run
 * between assertions, so later steps see the state that earlier steps left. Store purchases are
 * simulated by replacing the paid callback, which the base class resets to unpaid for every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ALRATIX.Basketball.Gameplay;
using ALRATIX.Basketball.Utils;
using Example;
using Xunit;

namespace Tests
{
	public class FlickGameTests : Play
	{
		private const string Menu = "wait 0.1";
		/// <summary>
		/// Opens mode selection and picks ModeB, which EachModeStartsOnTheChosenCourt shows starts
		/// with ten balls, so a round is running when the script ends.
		/// </summary>
		private const string TenShots = "wait 0.1\nclick Play\nclick ModeB\nwait 0.1";
		/// <summary>
		/// One second after the flick, the spawned ball is reported as entering the Net trigger,
		/// which the round counts as a score (see RoundThrows...).
		/// </summary>
		private const string Basket = "\nflick 20 150\nwait 1\nenter Basketball(Clone) Net";
		/// <summary>
		/// Same throw as Basket, but the ball lands on the Floor, which counts as a missed shot.
		/// </summary>
		private const string Miss = "\nflick 20 150\nwait 1\nhit Basketball(Clone) Floor";
		/// <summary>
		/// ModeD starts with one ball: the basket gives that ball back and the miss leaves none, so
		/// the script ends on the game-over screen with a score of 01.
		/// </summary>
		private const string QuickShotGameOver = "wait 0.1\nclick Play\nclick ModeD\nwait 0.1" + Basket + Miss;

		#region Jobs
		[Fact]
		public void StartUpGrantsFreeItemsStartsAdsAndStoreAndShowsTheMenus()
		{
			Start(Scenes.Main, Menu);
			Assert.All(Constants.FREE_ITEMS_KEY, key => Assert.True(PlayerPrefs.HasKey(key)));
			Assert.Contains("ads: init", Output);
			Assert.Contains("Product list received!!!", Output);
			Assert.Equal("0", Label("Level"));
			Assert.NotNull(Find("Play"));
		}

		[Fact]
		public void LinksOpenFromTheMainMenuAndTheInfoPanel()
		{
			Start(Scenes.Main, Menu + "\nclick RateUs\nclick Info\nclick YouTube\nclick Books\nclick Coaching\nclick Booking\nclick Close");
			string[] links = {Configs.STORE_LINK, Configs.YOUTUBE_LINK, Configs.BOOKSTORE_LINK, Configs.COACHING_LINK, Configs.BOOKING_LINK};
			// The opened links must appear in the same order as the clicks; links opened by
			// anything else would also break the sequence.
			Assert.Equal(links.Select(link => "open url: " + link), Output.Where(line => line.StartsWith("open url: ")));
			Assert.Null(Find("YouTube"));
		}

		[Fact]
		public void MoreGamesShowsTheCachedAdAndCachesTheNext()
		{
			Start(Scenes.Main, Menu + "\nclick MoreGames\nclick MoreGames");
			// Each click shows an interstitial, so two clicks produce exactly two such console
			// lines.
			Assert.Equal(2, Count("ads: interstitial None"));
		}

		[Fact]
		public void BallShopWrapsBuysOnlyWhenPaidAndTheSelectedBallIsPlayed()
		{
			// Prev from the first ball wraps around to the last one, ball4.
			Start(Scenes.Main, Menu + "\nclick Settings\nclick Prev");
			Assert.Equal("ball4", Find<Image>("Ball").sprite.name);
			// Buy while the store refuses payment stores no ball3 key and shows no Select button.
			Run("click Next\nclick Next\nclick Next\nclick Buy");
			Assert.Equal("ball3", Find<Image>("Ball").sprite.name);
			Assert.False(PlayerPrefs.HasKey("ball3"));
			Assert.Null(Find("Select"));
			string asked = null;
			// The assignment inside the lambda records the requested product id and approves any
			// non-null id.
			Prime31.IAP.paid = productId => (asked = productId) != null;
			Run("click Buy\nclick Select");
			Assert.Equal(Scenes.ProductID + ".ball3", asked);
			// Selecting ball3 stores the value 2 under "ball" and closes the balls panel.
			Assert.Equal(2, PlayerPrefs.GetInt("ball"));
			Assert.Null(Find("BallsPanel"));
			Run("click Play\nclick ModeD\nwait 0.1");
			Assert.Equal("ball3", Find<Renderer>("Basketball(Clone)").material.name);
		}

		[Fact]
		public void PlayerSelectionBuysAKitUsesItAndBackUndoesAnUnusedSkin()
		{
			Start(Scenes.Main, Menu + "\nclick Players\nclick Next");
			Animator camera = Find<Animator>("Camera");
			Assert.True(camera.GetBool("MoveForward"));
			Assert.Equal("body1", Find<Renderer>("Body").material.mainTexture.name);
			Assert.Null(Find("Use"));
			string asked = null;
			Prime31.IAP.paid = productId => (asked = productId) != null;
			// Buy (paid) then Use stores body 1; Next previews another skin, and Back puts body1
			// back because the preview was never used.
			Run("click Buy\nclick Use\nclick Next\nclick Back");
			Assert.Equal(Scenes.ProductID + ".orangekit", asked);
			Assert.Equal(1, PlayerPrefs.GetInt("body"));
			Assert.Equal("body1", Find<Renderer>("Body").material.mainTexture.name);
			Assert.True(camera.GetBool("MoveBack"));
			Assert.NotNull(Find("Play"));
		}

		[Fact]
		public void ModeSelectionWrapsCourtsAndBackReturnsToTheMainMenu()
		{
			// Two Next steps from the first court wrap around to Court-A again.
			Start(Scenes.Main, Menu + "\nclick Play\nclick Next\nclick Next");
			Assert.Equal("Court-A", Find<Image>("Court").sprite.name);
			Run("click Back");
			Assert.Null(Find("ModeA"));
			Assert.NotNull(Find("Play"));
		}

		[Theory]
		[InlineData("ModeA", "00:59")]
		[InlineData("ModeB", "Balls: 10")]
		[InlineData("ModeC", "Balls: 5")]
		[InlineData("ModeD", "Balls: 1")]
		public void EachModeStartsOnTheChosenCourt(string mode, string remaining)
		{
			Start(Scenes.Main, Menu + "\nclick Play\nclick Previous\nclick " + mode + "\nwait 0.1");
			Assert.Equal(remaining, Label("Remaining"));
			// Output is a line array, so this needs a console line that is exactly "2".
			Assert.Contains("2", Output);
		}

		[Fact]
		public void RoundThrowsOnAFlickScoresInTheNetAndRemovesALandedBall()
		{
			Start(Scenes.Main, Menu + "\nclick Play\nclick ModeB");
			// Loading is visible before the first wait has run.
			Assert.NotNull(Find("Loading"));
			// After the flick and 0.3 s, the player stands at ShootPoint1 facing +z and still
			// holds the ball (zero velocity); 0.3 s later the ball is released and moving.
			Run("wait 0.1\nflick 20 150\nwait 0.3");
			Transform player = Find("Player").transform;
			Assert.Equal(Find("ShootPoint1").transform.position, player.position);
			Assert.Equal(1f, player.forward.z, 3);
			GameObject ball = Find("Basketball(Clone)");
			Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
			Run("wait 0.3");
			Assert.Null(ball.transform.parent);
			Assert.NotEqual(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
			Run("enter Basketball(Clone) Net");
			Assert.Equal("01", Label("Score"));
			ball = Find("Basketball(Clone)");
			// After a miss the ball fades to alpha 0 within 2.1 s and is destroyed 2 s later.
			Run(Miss + "\nwait 2.1");
			Assert.Equal(0f, ball.GetComponent<Renderer>().material.color.a);
			Run("wait 2");
			// Unity's == reports a destroyed object as null, which a plain reference check in
			// Assert.Null would not.
			Assert.True(ball == null);
		}

		[Fact]
		public void BallModesCountDownGiveAScoredBallBackAndEndOnAMissWithNoneLeft()
		{
			// The only ModeD ball is thrown, so the count drops to 0 until a basket gives it back.
			Start(Scenes.Main, Menu + "\nclick Play\nclick ModeD\nwait 0.1\nflick 20 150\nwait 1");
			Assert.Equal("Balls: 0", Label("Remaining"));
			Run("enter Basketball(Clone) Net");
			Assert.Equal("Balls: 1", Label("Remaining"));
			Assert.Null(Find("GameOver"));
			Run(Miss);
			Assert.Equal("Balls: 0", Label("Remaining"));
			Assert.NotNull(Find("GameOver"));
		}

		[Fact]
		public void TimeAttackCountsSecondsDownAndEndsAtZero()
		{
			Start(Scenes.Main, Menu + "\nclick Play\nclick ModeA\nwait 30");
			Assert.Equal("00:30", Label("Remaining"));
			Assert.Null(Find("GameOver"));
			Run("wait 30");
			Assert.Equal("00:00", Label("Remaining"));
			Assert.NotNull(Find("GameOver"));
		}

		[Fact]
		public void GameOverShowsTheScoreStopsFlicksAddsXPAndRestartPlaysAgain()
		{
			Start(Scenes.Main, QuickShotGameOver);
			Assert.Equal("Score: 01", Label("FinalScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("xps"));
			GameObject ball = Find("Basketball(Clone)");
			// After game over a flick must not release the ball, so it stays parented to the
			// player.
			Run("flick 20 150\nwait 1");
			Assert.NotNull(ball.transform.parent);
			Run("click Restart\nwait 0.1");
			Assert.Null(Find("GameOver"));
			Assert.Equal("Balls: 1", Label("Remaining"));
			Assert.Equal(2, Count("1"));
		}

		[Fact]
		public void HomeReturnsToTheMenusWithXPAndLevelUpdated()
		{
			// Starting at 4 XP, the one point scored in QuickShotGameOver gives 5 XP and level 1.
			PlayerPrefs.SetInt("xps", 4);
			Start(Scenes.Main, QuickShotGameOver + "\nclick Home\nwait 0.1");
			Assert.Equal("5", Label("XP"));
			Assert.Equal("1", Label("Level"));
			Assert.NotNull(Find("Play"));
			Assert.Null(Find("Player"));
		}

		[Fact]
		public void RestoreStoresEachProductTheStoreReportsAsRestored()
		{
			Start(Scenes.Main, Menu);
			// With the default unpaid callback, a restore stores nothing.
			IAPManager.Instance.RestoreNonConsumableItem();
			Assert.False(PlayerPrefs.HasKey("ball4"));
			// Only ball4 and greenkit are reported; greenkit is stored under the body2 key.
			Prime31.IAP.paid = productId => productId.EndsWith(".ball4") || productId.EndsWith(".greenkit");
			IAPManager.Instance.RestoreNonConsumableItem();
			Assert.True(PlayerPrefs.HasKey("ball4") && PlayerPrefs.HasKey("body2"));
			Assert.False(PlayerPrefs.HasKey("ball3"));
		}
		#endregion

		#region Rules
		[Fact]
		public void FreeItemsAreGrantedOnTheFirstRunOnly()
		{
			// An existing ball1 key marks a later run, so the free body0 is not granted.
			PlayerPrefs.SetInt("ball1", 0);
			Start(Scenes.Main, Menu);
			Assert.False(PlayerPrefs.HasKey("body0"));
		}

		[Theory]
		[InlineData(12, "2", 0.6f)]
		[InlineData(1500, "10", 1f)]
		public void DefaultMenuShowsLevelAndXPBarFromTheStoredXP(int xps, string level, float fill)
		{
			PlayerPrefs.SetInt("xps", xps);
			Start(Scenes.Main, Menu);
			Assert.Equal(level, Label("Level"));
			Assert.Equal(xps.ToString(), Label("XP"));
			Assert.Equal(fill, Find<Image>("XPBar").fillAmount, 3);
		}

		[Fact]
		public void StoredSkinIsOnThePlayerAtStart()
		{
			PlayerPrefs.SetInt("body", 2);
			Start(Scenes.Main, Menu);
			Assert.Equal("body2", Find<Renderer>("Body").material.mainTexture.name);
		}

		[Fact]
		public void PaidRedKitUnlocksTheThirdBody()
		{
			Start(Scenes.Main, Menu);
			Prime31.IAP.paid = productId => true;
			bool unlocked = false;
			IAPManager.Instance.PurchaseNonConsumableItem(Scenes.ProductID + ".redkit", () => unlocked = true);
			Assert.True(unlocked && PlayerPrefs.HasKey("body3"));
		}

		[Fact]
		public void PerfectThrowReachesTheTargetAtTimeToReach()
		{
			Start(Scenes.Main, TenShots);
			GameObject ball = Find("Basketball(Clone)");
			Transform target = Find("BallTarget").transform;
			// A perfect shot aimed 0.2 above the target, with an arrival time of 0.8 s.
			ShootController.ShootPoint point = new ShootController.ShootPoint { playPerfect = true, timeToReach = 0.8f, ballTargetOffset = new Vector3(0f, 0.2f, 0f) };
			ball.GetComponent<BallController>().Throw(target, new Vector2(300f, 300f), point);
			Rigidbody body = ball.GetComponent<Rigidbody>();
			// Projectile position p + v·t + ½·g·t² at t = 0.8, where ½·0.8·0.8 = 0.32, must land
			// on the offset target.
			Vector3 reached = ball.transform.position + body.velocity * 0.8f + Physics.gravity * (0.5f * 0.8f * 0.8f);
			Assert.Equal(0f, Vector3.Distance(reached, target.position + point.ballTargetOffset), 3);
			Assert.Equal(point.initialTorque, body.angularVelocity);
		}

		[Fact]
		public void OtherThrowBendsByTheFlickClampedToTheShootPointsRange()
		{
			Start(Scenes.Main, TenShots);
			GameObject ball = Find("Basketball(Clone)");
			ShootController.ShootPoint point = new ShootController.ShootPoint { perfectRange = new Vector2(100f, 100f) };
			// Resets the velocity before each throw so that only the flick decides the resulting
			// velocity.
			Vector3 Thrown(float x, float y)
			{
				ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
				ball.GetComponent<BallController>().Throw(Find("BallTarget").transform, new Vector2(x, y), point);
				return ball.GetComponent<Rigidbody>().velocity;
			}
			// Flicks far outside the range clamp to the same velocity as (40, 115) one way and
			// (-40, 75) the other, while (20, 100) gives a different velocity.
			Assert.Equal(Thrown(40f, 115f), Thrown(1000f, 1000f));
			Assert.Equal(Thrown(-40f, 75f), Thrown(-1000f, -1000f));
			Assert.NotEqual(Thrown(40f, 115f), Thrown(20f, 100f));
		}

		[Fact]
		public void PlayerMovesToTheNextShootPointEveryFiveThrows()
		{
			// TenShots plus four misses is four throws, so the player is still at ShootPoint1.
			Start(Scenes.Main, TenShots + string.Concat(Enumerable.Repeat(Miss, 4)));
			Assert.Equal(Find("ShootPoint1").transform.position, Find("Player").transform.position);
			GameObject ball = Field<GameObject>(Find<ShootController>("ShootController"), "currentBall");
			Vector3 held = ball.transform.position, launched = Vector3.zero;
			// Records where the ball is when ShootBall fires, to show that the fifth throw leaves
			// from the held position before the player moves to ShootPoint2.
			Events.ShootBall += (sender, args) => launched = ball.transform.position;
			Run(Miss);
			Assert.Equal(held, launched);
			Assert.Equal(Find("ShootPoint2").transform.position, Find("Player").transform.position);
		}

		[Fact]
		public void AStreakOfThreeSpawnsTheNextBallOnFireUntilAMiss()
		{
			bool OnFire()
			{
				return Field<GameObject>(Find<BallController>("Basketball(Clone)"), "fireOnBall").activeSelf;
			}
			// After two baskets the ball is not yet on fire; the third basket lights the next
			// ball, and a miss puts it out.
			Start(Scenes.Main, TenShots + Basket + Basket);
			Assert.False(OnFire());
			Run(Basket);
			Assert.True(OnFire());
			Run(Miss);
			Assert.False(OnFire());
		}
		#endregion
	}
}
