/*
 * Drives one thrown basketball. Throw turns a flick and a shoot point's tuning into a launch
 * velocity. The collision callbacks report the shot's outcome through Events.OnBallHooped.
 * Entering a trigger tagged as the net reports a hoop, and the first floor contact reports a miss
 * only if no hoop came first. That floor contact then fades the ball and schedules its
 * destruction. Start must cache the Rigidbody before Throw is called.
 */
using UnityEngine;

using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.Gameplay
{
	public class BallController : MonoBehaviour
	{
		#region SerializeField References
		[SerializeField]
		private GameObject fireOnBall;

		[SerializeField]
		private AudioSource ballSource;
		[SerializeField]
		private AudioClip ballSwoosh;
		[SerializeField]
		private AudioClip ballBounce;
		#endregion

		#region Private Variables
		private Rigidbody rigidbody;
		/// <summary>
		/// Set on the first net trigger; it blocks repeat hoop events and suppresses the miss
		/// report when the ball later lands.
		/// </summary>
		private bool isHooped;
		/// <summary>
		/// Set on the first floor contact; after it every collision is ignored, including bounce
		/// sounds, so fading and destruction start only once.
		/// </summary>
		private bool isAbandon;
		#endregion

		#region Unity callbacks
		// Use this for initialization
		void Start()
		{
			rigidbody = GetComponent<Rigidbody>();
		}

		void OnTriggerEnter(Collider other)
		{
			if(other.CompareTag(Constants.NET_TAG) && !isHooped)
			{
				isHooped = true;
				Events.OnBallHooped(null, new BallHoopedArgs(true));
				if(ballSource != null && ballSwoosh != null)
				{
					ballSource.PlayOneShot(ballSwoosh);
				}
			}
		}

		void OnCollisionEnter(Collision other)
		{
			if(isAbandon)
			{
				return ;
			}

			// A floor hit ends the ball's play, and a miss is reported only when no hoop was seen
			// before it.
			if(other.gameObject.CompareTag(Constants.FLOOR_TAG))
			{
				if(!isHooped)
				{
					Events.OnBallHooped(null, new BallHoopedArgs(false));
				}

				isAbandon = true;
				Util.FadeRenderer(gameObject, false, 0f, 2f);
				Destroy(gameObject, Configs.TIME_TO_DESTROY);
			}

			// Reached for every collision before abandonment, including the floor hit that
			// abandons the ball.
			if(ballSource != null && ballBounce != null)
			{
				ballSource.PlayOneShot(ballBounce);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Makes the ball dynamic and launches it to reach a point in shootPoint.timeToReach
		/// seconds. The perfect path aims straight at the target plus offset, while the normal path
		/// bends the aim by the flick.
		/// </summary>
		public void Throw(Transform targetPos, Vector2 screenFlickVector, ShootController.ShootPoint shootPoint)
		{
			rigidbody.isKinematic = false;

			Vector3 force;
			Vector3 targetPosition;

			if(!shootPoint.playPerfect)
			{
				// The flick is scaled by perfectRange and clamped into minRange..maxRange. For
				// example, a flick y of 300 with perfectRange.y 300 becomes 1, which leaves the
				// distance unchanged.
				screenFlickVector.x = Mathf.Clamp(screenFlickVector.x/shootPoint.perfectRange.x, shootPoint.minRange.x, shootPoint.maxRange.x);
				screenFlickVector.y = Mathf.Clamp(screenFlickVector.y/shootPoint.perfectRange.y, shootPoint.minRange.y, shootPoint.maxRange.y);

				targetPosition = targetPos.position - transform.position;
				// Rotates the aim around world up by the clamped x in degrees, so sideways flicks
				// steer left or right.
				targetPosition = Quaternion.AngleAxis(screenFlickVector.x, Vector3.up) * targetPosition;
				// Adds (y - 1) units along the aim. For example, y 1.5 overshoots by half a unit
				// and y 0.8 falls short by 0.2.
				targetPosition = targetPosition.normalized * (screenFlickVector.y - 1f) + targetPosition;
				targetPosition = transform.position + targetPosition + shootPoint.ballTargetOffset;

				force = calculateBestThrowSpeed(transform.position, targetPosition, shootPoint.timeToReach);
			}
			else
			{
				targetPosition = targetPos.position + shootPoint.ballTargetOffset;

				force = calculateBestThrowSpeed(transform.position, targetPosition, shootPoint.timeToReach);
			}
			
			Debug.DrawLine(transform.position, targetPosition, Color.red, 2f);
			
			// VelocityChange applies the value as an instant velocity regardless of mass, matching
			// the velocity that calculateBestThrowSpeed returns.
			rigidbody.AddForce(force, ForceMode.VelocityChange);
			rigidbody.AddTorque(shootPoint.initialTorque, ForceMode.VelocityChange);
		}

		public void SetBallOnFire()
		{
			if(fireOnBall != null)
			{
				fireOnBall.SetActive(true);
			}
		}
		#endregion

		public void Throw(Transform target, Vector2 screenFlickVector)
		{
		}

		#region Private Methods
		/// <summary>
		/// Calculates force required to send ball to
		/// target from origin in specified time
		/// </summary>
		private Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget) 
		{
			// calculate vectors
			Vector3 toTarget = target - origin;
			// Only the horizontal part is kept here, so the horizontal and vertical speeds can be
			// solved separately.
			Vector3 toTargetXZ = toTarget;
			toTargetXZ.y = 0;
			
			// calculate xz and y
			float y = toTarget.y;
			float xz = toTargetXZ.magnitude;
			
			// calculate starting speeds for xz and y. 
			float t = timeToTarget;
			// This solves y = v0y*t - g*t*t/2 for v0y. For example, rising 2 units in 1 s under g
			// 9.81 needs 2 + 4.905 = 6.905.
			float v0y = y / t + 0.5f * Physics.gravity.magnitude * t;
			float v0xz = xz / t;
			
			// create result vector for calculated starting speeds
			Vector3 result = toTargetXZ.normalized;        
			result *= v0xz;
			result.y = v0y;
			
			return result;
		}

		private Vector3 GetVelocity(Transform currentTransform, Transform target, float shootPower, float shootAngle, float rightAngle)
		{
			Vector3 direction = target.position - currentTransform.position;
			float distance = direction.magnitude;
			shootAngle -= shootAngle * Mathf.Abs(shootPower - 1f);
			shootAngle -= shootAngle * Mathf.Abs(rightAngle);
			if (shootPower > 1.03f || shootPower < 0.95f)
			{
				shootAngle -= 20f;
			}
			shootAngle = Mathf.Clamp(shootAngle, 45f, 50f);
			float angle = shootAngle * Mathf.Deg2Rad;
			distance += (direction.y + 0.3f) / Mathf.Tan(angle);
			direction.y = distance * Mathf.Tan(angle);
			if (rightAngle > 0.1 || rightAngle < -0.1)
			{
				if (direction.x > 1f || direction.x < -1f)
				{
					direction.x += ((currentTransform.position.x <= 0f) ? (direction.x * rightAngle * 0.5f) : (direction.x * -rightAngle * 0.5f));
				}
				else
				{
					direction.x += 6f * rightAngle;
				}
			}
			float speed = Mathf.Sqrt(Mathf.Abs(distance * Physics.gravity.y) / Mathf.Sin(2f * angle));
			if (shootAngle > 45f)
			{
				speed += shootAngle / 45f - 0.75f;
			}
			if (shootPower > 1.08f || shootPower < 0.9f)
			{
				speed += speed * 0.4f * (shootPower - 1f);
			}
			else
			{
				speed += speed * 0.05f * (shootPower - 1f);
			}
			return speed * direction.normalized;
		}
		#endregion
	}
}
