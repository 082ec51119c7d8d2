/*
 * Handles the court side of a shot: shoot positions, the template ball and the hoop net.
 * Initialize must run before any shot; it applies the saved ball material, hides the template and
 * subscribes to the gesture and ball events. A finished flick during play raises ShootInit. Each
 * SpawnBall clones the template as the held ball and registers it with the net cloth. Each
 * ShootBall detaches that ball and throws it with the flick vector and the current shoot point.
 */
using UnityEngine;
using TouchScript.Gestures;

using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.Utils;
using System;

namespace ALRATIX.Basketball.Gameplay
{
	public class ShootController : MonoBehaviour 
	{
		#region SerializeField References
		[SerializeField]
		private Transform ballTarget;

		[SerializeField]
		private ShootPoint[] shootPoints;

		[SerializeField]
		private GameObject basketball;

		[SerializeField]
		private Cloth basketballNet;

		[SerializeField]
		private Material[] basketballsMat;
		#endregion

		#region Private Variables
		private FlickGesture gesture;

		/// <summary>
		/// Holds the spawned ball waiting to be thrown. It is cleared after each throw, so a second
		/// ShootBall throws nothing until the next spawn.
		/// </summary>
		private GameObject currentBall;

		private int currentShootPosition;
		#endregion

		#region Unity callbacks
		// Use this for initialization
		void Start () 
		{
		}

		void OnDestroy()
		{
			if(gesture != null)
			{
				gesture.Flicked -= FlickedHandler;
			}

			Events.ShootBall -= OnShootBall;
			Events.SpawnBall -= OnSpawnBall;
		}
		#endregion

		#region Public Methods
		public void Initialize()
		{
			currentShootPosition = 0;
			int ballIndex = PlayerPrefs.GetInt(Constants.PLAYER_BALL_KEY, 0);
			// The saved ball index must be a valid index into basketballsMat.
			basketball.GetComponent<Renderer>().material = basketballsMat[ballIndex];
			gesture = GetComponent<FlickGesture>();
			gesture.Flicked += FlickedHandler;

			// The template stays hidden; only the clones made in OnSpawnBall are shown.
			basketball.SetActive(false);

			Events.ShootBall += OnShootBall;
			Events.SpawnBall += OnSpawnBall;
		}

		/// <summary>
		/// Advances to the next shoot point and returns its position; GetCurrentShootPoint reflects
		/// the new point afterwards.
		/// </summary>
		public Vector3 ChangeShootPosition()
		{
			return shootPoints[NextShootIndex()].shootPosition.position;
		}

		public Vector3 TargetPosition()
		{
			return ballTarget.position;
		}

		public ShootPoint GetCurrentShootPoint()
		{
			return shootPoints[currentShootPosition];
		}
		#endregion

		#region Private Methods
		private int NextShootIndex()
		{
			// Pre-increment then modulo wraps the index, so with three points it runs 0, 1, 2, 0.
			currentShootPosition = ++currentShootPosition % shootPoints.Length;
			return currentShootPosition;
		}
		#endregion

		#region Event Listeners
		private void FlickedHandler(object sender, EventArgs e)
		{
			// Only a completed flick while Playing starts a shot; flicks during loading or after
			// game end are ignored.
			if(gesture.State == Gesture.GestureState.Ended && GameManager.Instance.CurrentState == CourtState.Playing)
			{
				Events.OnShootInit(null, null);
			}
		}

		private void OnSpawnBall(object sender, SpawnBallArgs args)
		{
			// The clone keeps the template's parent and scale, so it appears where the template is
			// held.
			currentBall = Instantiate(basketball, basketball.transform.position, Quaternion.identity);
			currentBall.transform.parent = basketball.transform.parent;
			currentBall.transform.localScale = basketball.transform.localScale;
			currentBall.SetActive(true);

			// Add the basketball as a colldier to the net
			SphereCollider collider = currentBall.GetComponent<SphereCollider>();
			if(collider != null)
			{
				ClothSphereColliderPair[] pairs = {new ClothSphereColliderPair(collider)};
				// Replaces the net's sphere colliders with this ball alone, so the cloth reacts
				// only to the newest ball.
				basketballNet.sphereColliders = pairs;
			}

			// Set Basketball on fire
			if(args.IsPerfectStreak)
			{
				BallController controller = currentBall.GetComponent<BallController>();
				if(controller != null)
				{
					controller.SetBallOnFire();
				}
			}
		}

		private void OnShootBall(object sender, ShootBallArgs args)
		{
			// Throw ball to the net
			if(currentBall != null)
			{
				// Unparenting first lets the ball fly in world space instead of moving with the
				// player.
				currentBall.transform.parent = null;
				BallController controller = currentBall.GetComponent<BallController>();
				if(controller != null)
				{
					// The flick vector is read from the gesture at throw time.
					controller.Throw(ballTarget, gesture.ScreenFlickVector, GetCurrentShootPoint());
				}
			}
			currentBall = null;
		}
		#endregion

		[System.Serializable]
		public class ShootPoint
		{
			public Transform shootPosition;
			public bool playPerfect;

			public Vector3 initialTorque = Configs.DEFAULT_TORQUE;
			public Vector3 ballTargetOffset = Vector3.zero;

			public Vector2 minRange = Configs.DEFAULT_MIN_RANGE;
			public Vector2 maxRange = Configs.DEFAULT_MAX_RANGE;
			public Vector2 perfectRange = Configs.DEFAULT_PERFECT_RANGE;

			public float timeToReach = Configs.DEFAULT_TIME_TO_REACH;

			public override string ToString()
			{
				return string.Format ("[ShootPoint] Torque: {0} Offset: {1} Min: {2} Max: {3} Perfect: {4} Time: {5}", initialTorque, ballTargetOffset, minRange, maxRange, perfectRange, timeToReach);
			}
		}
	}
}
