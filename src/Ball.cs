/*
 * A thrown basketball. On spawn it finds the HUD and Score objects by tag and the Shoot component
 * on the main camera, applies a launch force chosen by Shoot's power flags, and schedules its own
 * destruction after five seconds. When Score.fireBall was set at spawn, it attaches a flame effect
 * and a looping fire sound shortly after launch. Collisions report back to Score: entering the
 * scoring trigger adds a basket, while a floor hit counts the ball and, if no basket came first,
 * clears the combo and fire streak in Score and HUD.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {

	public GameObject Score;
	public Score scoreScript;
	public Transform camTrans;
	public GameObject player;
	public Shoot lanzaBolaScript;

    public GameObject fuegoBola;
    public GameObject triggerSale1;
    public GameObject triggerSale2;
    public bool anoto;
    public GameObject hud;
    public HUD hudScript;
    public bool thisBall;

    public AudioClip rebote;
    public AudioClip fire;

    /// <summary>
    /// Start adds channelCount AudioSources. Index 0 plays bounces and index 1 the fire loop, so a
    /// fire ball needs at least two channels.
    /// </summary>
    public AudioClip[] clips;
    public int channelCount;
    IList<AudioSource> _channels;
    /// <summary>
    /// Counts floor contacts so the bounce sound is limited to the first four.
    /// </summary>
    private int contadorRebotes;
    private int fireCount;
    private int outcomeCount;
    private float timerExplo;
    private int floorReports;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {

        _channels = new List<AudioSource>();
        for (int i = 0; i < channelCount; ++i)
        {
            _channels.Add(gameObject.AddComponent<AudioSource>());
        }

        hud = GameObject.FindWithTag("Hud");
        hudScript = hud.GetComponent<HUD>();

        Score = GameObject.FindWithTag("Score");
		scoreScript = Score.GetComponent<Score>();

        // The ball removes itself five seconds after spawning, whatever else happens to it.
        Destroy(gameObject, 5f);
        player = Camera.main.gameObject;
        lanzaBolaScript = player.GetComponent<Shoot>();
        camTrans = Camera.main.transform;

        // Fire state is copied once, at spawn. Later changes to Score.fireBall don't reach this
        // ball, though its own floor miss clears thisBall.
        if (scoreScript.fireBall)
        {
            thisBall = true;
        }

		 
		// These ifs are not chained, so each set power flag adds its own force and torque. Force
		// mode applied once in Start acts for a single physics step. Example: high2 pushes 1400
		// along the camera's up axis plus 1700 along its forward axis, with torque -100 about
		// world z. Every branch zeroes Shoot.power.
		if(lanzaBolaScript.high2)
		{
			GetComponent<Rigidbody>().AddForce(camTrans.up * 1400 + camTrans.forward * 1700 , ForceMode.Force);
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 100);
			lanzaBolaScript.power = 0;
		}
		if(lanzaBolaScript.high)
		{
			GetComponent<Rigidbody>().AddForce(camTrans.up * 1200 + camTrans.forward * 1500 , ForceMode.Force);
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 90);
			lanzaBolaScript.power = 0;
		}
		if(lanzaBolaScript.medium2)
		{
			GetComponent<Rigidbody>().AddForce(camTrans.up * 1000 + camTrans.forward * 1400 , ForceMode.Force);
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 80);
			lanzaBolaScript.power = 0;
		}
        if (lanzaBolaScript.medium)
        {
            GetComponent<Rigidbody>().AddForce(camTrans.up * 900 + camTrans.forward * 1100, ForceMode.Force);
            GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 70);
            lanzaBolaScript.power = 0;
        }
		if(lanzaBolaScript.low2)
		{
			GetComponent<Rigidbody>().AddForce(camTrans.up * 750 + camTrans.forward * 900 , ForceMode.Force);
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 50);
			lanzaBolaScript.power = 0;
		}
		if(lanzaBolaScript.low)
		{
			GetComponent<Rigidbody>().AddForce(camTrans.up * 400 + camTrans.forward * 900 , ForceMode.Force);
			GetComponent<Rigidbody>().AddTorque(Vector3.forward * -1.0f * 30);
			lanzaBolaScript.power = 0;
		}
        
    }
	
	// Update is called once per frame
	void Update () {
        if (thisBall)
        {
            // The flame waits until 0.3 s of frame time has passed since launch.
            if (timerExplo < .3f)
            {
                timerExplo += Time.deltaTime;
            }
            else
            {
                // fireCount passes 1 on the first tick after the delay, so the flame and fire loop
                // are created only once per ball.
                fireCount += 1;
                if (fireCount == 1)
                {
                    timerExplo = 1f;
                    GameObject fuego = Instantiate(fuegoBola);
                    // Parenting makes the flame follow the ball and go away when the ball is
                    // destroyed.
                    fuego.transform.parent = transform;
                    fuego.transform.position = transform.position;
                    _channels[1].clip = fire;
                    _channels[1].Play();
                    _channels[1].loop = true;
                    _channels[1].minDistance = 10f;
                    fireCount += 1;
                }
            }
        }
    }

    public void OnCollisionEnter(Collision c) {
        if (c.collider.gameObject.layer == 12) { //floor
            // Only the first floor contact calls CounterBalls(1), however many bounces follow.
            if (floorReports == 0)
            {
                scoreScript.CounterBalls(1);
                floorReports += 1;
            }
            else
            { }
                contadorRebotes += 1;
            // The bounce sound plays for the first four floor contacts; later bounces are silent.
            if (contadorRebotes <= 4)
            {
                _channels[0].clip = rebote;
                _channels[0].Play();
                _channels[0].minDistance = 7f;
            }
            else { }


            // outcomeCount is shared with the scoring trigger. Whichever happens first wins: a
            // floor hit before scoring resets both combo counters and the fire streak, and it
            // blocks a later score.
            if (!anoto && outcomeCount == 0)
            {
                scoreScript.boolx2x3 = false;
                scoreScript.counterx2 = 0;
                scoreScript.counterx3 = 0;
                hudScript.pasodex2ax3 = 0;
                scoreScript.fireBall = false;
                thisBall = false;
                outcomeCount += 1;
            }
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        // outcomeCount == 0 lets a ball score at most once, and never after a floor contact.
        if (c.GetComponent<Collider>().gameObject.layer == 11 && outcomeCount == 0)
        {
            // Setting anoto, together with outcomeCount, keeps a later floor contact from
            // resetting the combo after this basket.
            anoto = true;
            scoreScript.PlusBalls(1);
            lanzaBolaScript.PlaySound(5, .6f);
            outcomeCount += 1;
        }
    }
}
