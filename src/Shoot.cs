using UnityEngine;

/// <summary>
/// Sits on the main camera. A ball is picked up at the rack; holding the left button charges power up
/// to 1, and letting go throws the ball prefab from the camera with one power tier flag set for Ball.
/// Also keeps each hoop's distance, whether the camera faces it, and one audio channel per sound
/// (sound 0 is the court's ambience, looped).
/// </summary>
public class Shoot : MonoBehaviour {

	public GameObject ball;
	public GameObject hoop1, hoop2;
	public AudioClip[] sounds;

	public bool inHand;
	public int counterAgarralaBola;
	public float power;
	public bool low, low2, medium, medium2, high, high2;
	public bool lookingHoop1, lookingHoop2;
	public float distanceHoop1, distanceHoop2;

	private float lookAngle = 10f;
	private AudioSource[] channels;

	void Start () {
		channels = new AudioSource[sounds.Length];
		for (int i = 0; i < sounds.Length; ++i)
		{
			channels[i] = gameObject.AddComponent<AudioSource>();
			channels[i].clip = sounds[i];
		}
		channels[0].loop = true;
		channels[0].Play();
	}

	void Update () {
		distanceHoop1 = Vector3.Distance(transform.position, hoop1.transform.position);
		distanceHoop2 = Vector3.Distance(transform.position, hoop2.transform.position);
		lookingHoop1 = Vector3.Angle(transform.forward, hoop1.transform.position - transform.position) < lookAngle;
		lookingHoop2 = Vector3.Angle(transform.forward, hoop2.transform.position - transform.position) < lookAngle;

		if (inHand)
		{
			if (Input.GetMouseButton(0))
			{
				power = Mathf.Min(power + Time.deltaTime, 1f);
			}
			if (Input.GetMouseButtonUp(0))
			{
				// Power is cut in sixths, from low to high2.
				int tier = Mathf.Min(Mathf.FloorToInt(power * 6f), 5);
				low = tier == 0;
				low2 = tier == 1;
				medium = tier == 2;
				medium2 = tier == 3;
				high = tier == 4;
				high2 = tier == 5;
				Instantiate(ball, transform.position, transform.rotation);
				inHand = false;
			}
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Rack") && !inHand)
		{
			inHand = true;
			counterAgarralaBola += 1;
		}
	}

	public void PlaySound(int index, float volume)
	{
		channels[index].volume = volume;
		channels[index].Play();
	}

	public void StopSound(int index)
	{
		channels[index].Stop();
	}
}
