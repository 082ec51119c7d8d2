/*
 * Runs one timed round and draws its on-screen display. Once GameStarted is set, Update runs a
 * six-second countdown with the player frozen, then a 30-second phase and a 61-second phase that
 * read as one clock, ending in gameOver. It also copies Shoot's power, Score's score and the hoop
 * distance into fields and strings. OnGUI reads that state, plus Options.inOpciones, to draw the
 * scoreboard, timers, power bar, combo banners and, four seconds after gameOver, the results
 * screen with a restart button. Ball writes pasodex2ax3 back to 0 on a miss.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	
	#region Variables

    /// <summary>
    /// Set by FeedbackTriple and FeedbackDoble. Update clears each one after 3 s of timerFeed, and
    /// while either is set OnGUI draws a large 3 or 2.
    /// </summary>
    public bool tripleFeed, dobleFeed;
    public GameObject player;
	public Shoot lanzaBolaScript;
    public CharacterMotor playerMotor;
    public GameObject scoreboard;
    public Score scoreScript;
    public MouseLook playerLookX;
    public Rect BarpowerOff, BarpowerOff2;
	public Texture2D BarOff2;
	public Texture2D BarOn2;
	public Texture2D puntuacionMenu, Mira, spec, tantos, x2, x3;
	public GUISkin puntajeGUI, fontLed, BigLed, normalButton, verde, rojo;
    public bool GameStarted, showTimerToStart;
    public Texture2D botonVolveraIntentar;
    public bool gameOver;
    public Texture2D escudo, tablero;
	private Options opcionesScript;
    /// <summary>
    /// waitToShow delays the results screen by 4 s after gameOver. timerCombo times each 2 s combo
    /// banner in OnGUI.
    /// </summary>
    public float waitToShow, timerCombo;
    private float timerFeed;
    /// <summary>
    /// Divisor for the power bar, set to 1 at round setup. With it, a Shoot.power of 1 fills the
    /// whole bar.
    /// </summary>
    private int maxTime;
    /// <summary>
    /// fiveSecLeft starts at 6 and the countdown stops at 1, so the floored display runs from 5
    /// down to 1.
    /// </summary>
    float initialHeigh, power, fiveSecLeft = 6f, xShake, yShake;
    /// <summary>
    /// Seconds spent without a ball in hand; OnGUI resets it while one is held.
    /// </summary>
    public float timerAgarraPelota;
    private int fiveSecLeftInt;
    private string scoreStr;
    private string fiveSecLeftStrg;
    private int setupCount;
    /// <summary>
    /// One-shot sound guards: a limits each combo banner's sound to a single play, and b does the
    /// same for the countdown sound.
    /// </summary>
    public int a;
    public int b;
    private int warningCount;
    int disHoop;
    string disHoopStrg,x2Counter,x3Counter;
    /// <summary>
    /// 0 during the first 30-second phase and 1 after timerGame is reloaded for the second phase.
    /// It also picks the 01: or 00: clock prefix.
    /// </summary>
    private int pasaje30a60;
    /// <summary>
    /// Combo banner stage: 0 waits to show the x2 banner, 1 waits to show the x3 banner.
    /// </summary>
    public int pasodex2ax3;
    string finalScore;
	/// <summary>
	/// Counts down within the current phase, not across the whole round.
	/// </summary>
	public float timerGame ;	   //90 segundos
	string timerStrg;
	int timerInt;
    /// <summary>
    /// Counts down from 90 during all play until gameOver. What remains becomes the bonus on the
    /// results screen when the score exceeds 5.
    /// </summary>
    public float timerParaBonificacion;
    int timerParaBonificacionInt;
    string timerParaBonificacionStrg;

    #endregion



    // Use this for initialization
    void Start () {
		setupCount=0;
		waitToShow = 0f;
		a = 0;
		b = 0;
		warningCount = 0;
        // Sets gravity for every rigidbody in the scene, thrown balls included.
        Physics.gravity = new Vector3(0, -30, 0);
    }
	
	// Update is called once per frame
	void Update () {

        // Shoot and Options are looked up on the main camera every frame, and the player by its
        // Player tag every frame while the round runs.
        lanzaBolaScript = Camera.main.GetComponent<Shoot>();
        opcionesScript = Camera.main.GetComponent<Options>();

        if (GameStarted)
		{
			player = GameObject.FindWithTag("Player");
			playerMotor = player.GetComponent<CharacterMotor>();
            playerLookX = player.GetComponent<MouseLook>();
			// setupCount limits the round setup to the first frame after GameStarted.
			if(setupCount<1)
			{
                timerParaBonificacion = 90.0f; //90 seg para bonificacion
				timerGame = 30.0f;
				maxTime=1;
				scoreScript = scoreboard.GetComponent<Score>();
				setupCount+=1;
			}
		
			// Countdown: while it stays above 1 s, the player can't move. Example: fiveSecLeft 5.7
			// floors to 5, which OnGUI shows as 05.
			if(fiveSecLeft>1.0f)
			{
				showTimerToStart = true;
				playerMotor.enabled = false;
				fiveSecLeft-=Time.deltaTime; 
				fiveSecLeftInt = Mathf.FloorToInt(fiveSecLeft);
				fiveSecLeftStrg = fiveSecLeftInt.ToString();
			}
			else
			{ 
				showTimerToStart = false;
				// Movement and look are re-enabled every frame after the countdown until gameOver.
				playerMotor.enabled = true;
				playerLookX.enabled = true;
				if(!gameOver)
				{
                    timerParaBonificacion -= Time.deltaTime;
					// timerGame runs twice: 30 s, then reloaded to 61 s. In the second phase, once
					// it has fallen below 1, gameOver is set.
					if(timerGame>1.0f)
					{
						timerGame-=Time.deltaTime;
					}
					else
					{
						if(pasaje30a60==0)
						{
							// At 61, flooring shows 60 from the first frame after the switch. With
							// phase one's 01: prefix, the clock reads 01:30 down to 01:01, then
							// 00:60 down to 00:00.
							timerGame = 61.0f;
							pasaje30a60+=1;
						}
						if(pasaje30a60==1 && timerGame <1)
						{
							gameOver=true;
						}
					}  
				} 
				else 
				{
				// While gameOver holds, every frame stops sound channel 0, clears Shoot.inHand and
				// keeps movement and look disabled.
				lanzaBolaScript.StopSound(0);
                playerMotor.enabled = false;
                playerLookX.enabled = false;
                lanzaBolaScript.inHand = false;
                }
			}
			timerInt = Mathf.FloorToInt(timerGame);
			timerStrg = timerInt.ToString();
			
			power = lanzaBolaScript.power;
			scoreStr = scoreScript.score.ToString();
            // Both feedback flags add to one shared timerFeed, which resets to 0 when either flag
            // passes 3 s.
            if (tripleFeed)
            {
                timerFeed += Time.deltaTime;
                if (timerFeed > 3.0f)
                {
                    tripleFeed = false;
                    timerFeed = 0.0f;
                }
            }
            if (dobleFeed)
            {
                timerFeed += Time.deltaTime;
                if (timerFeed > 3.0f)
                {
                    dobleFeed = false;
                    timerFeed = 0.0f;
                }
            }

            // If both hoop flags are set, hoop 2's distance wins because it is assigned last. The
            // distance is floored to whole units.
            if (lanzaBolaScript.lookingHoop1)
            {
                disHoop = Mathf.FloorToInt(lanzaBolaScript.distanceHoop1);
                disHoopStrg = disHoop.ToString();
            }
            if (lanzaBolaScript.lookingHoop2)
            {
                disHoop = Mathf.FloorToInt(lanzaBolaScript.distanceHoop2);
                disHoopStrg = disHoop.ToString();
            }
            // warningCount makes the warning sound at 11 seconds of bonus time play once.
            if (timerParaBonificacion <= 11.0f && warningCount == 0)
            {
                lanzaBolaScript.PlaySound(6, 1f);
                warningCount = 1;
            }
        } 	
	}
	/// <summary>
	/// Draws from state prepared in Update. Nothing is drawn until GameStarted is set.
	/// </summary>
	void OnGUI()
	{ 
		if (GameStarted)
		{


            if (showTimerToStart == true)
            {
                GUI.Label(new Rect(Screen.width / 2 - 100, 100, 300, 200), "Starts in:", fontLed.label);
                GUI.Label(new Rect(Screen.width / 2, 200, 100, 100), ("0" + fiveSecLeftStrg), fontLed.label);
                // b makes the countdown sound play once; only Start sets it back to 0.
                if (b == 0)
                {
                    lanzaBolaScript.PlaySound(3, 1f);
                    b = 1;
                }

            }
            else
            {
            }

            // The scoreboard frame, points texture and optional crest are hidden while the options
            // screen is open.
            if (opcionesScript.inOpciones == false)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 175, 5, 332, 75), tablero);
                GUI.DrawTexture(new Rect(5,5,100,100),tantos);
                if (escudo != null)
                {
                    GUI.DrawTexture(new Rect(Screen.width-(100+5), 5, 100, 100), escudo);
                    
                }
            }

            if (gameOver == false) {

                if (opcionesScript.inOpciones == false)
                {
                    if (showTimerToStart == false)
                    {
                    
                        GUI.Label(new Rect(-210, Screen.height + 60, 300, 100), "Press O for Options", puntajeGUI.label);
                    }
                    // The crosshair is always drawn. The Shoot label is green with a ball in hand
                    // and red otherwise, and holding a ball resets the pick-up timer.
                    if (lanzaBolaScript.inHand == true)
                    {
                        GUI.DrawTexture(new Rect(Screen.width / 2  , Screen.height / 2, 6, 6), Mira);
                        GUI.Label(new Rect(5,5,100,100), "Shoot", verde.label);
                        timerAgarraPelota = 0f;

                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, 6, 6), Mira);
                        GUI.Label(new Rect(5,5,100,100), "Shoot", rojo.label);
                        if (showTimerToStart == false)
                        {
                            // Pick Up a Ball shows while Shoot.counterAgarralaBola is 3 or less,
                            // with a small random offset on each call so it jitters. After 5 s
                            // without a ball, the counter is set to 3 so the hint shows.
                            if (lanzaBolaScript.counterAgarralaBola <= 3)
                            {
                                xShake = Random.Range(Screen.width / 2 - 300, Screen.width / 2 - 305);
                                yShake = Random.Range(Screen.height + 30, Screen.height + 35);
                                GUI.Label(new Rect(xShake, yShake, 500, 100), "Pick Up a Ball",puntajeGUI.label);
                            }
                            timerAgarraPelota += Time.deltaTime;
                            if (timerAgarraPelota >= 5.0f)
                            {
                                lanzaBolaScript.counterAgarralaBola = 3;
                            }
                        }
                    }
                }
            }
            else {
                // After gameOver, the red Shoot label is all that remains of the play prompts.
                GUI.Label(new Rect(5, 5, 100, 100), "Shoot", rojo.label);
            }

            // Combo banners. When Score.counterx3 reaches 2 at stage 0, the x2 texture shows for 2
            // s, then the stage moves to 1. When counterx3 returns to 0 at stage 1, the x3 texture
            // shows for 2 s and the stage goes back to 0. Through a, each banner plays sound 2
            // once.
            if (scoreScript.counterx3 == 2)
            {
                if (timerCombo < 2.0f && pasodex2ax3 == 0)
                {
                    if (a == 0)
                    {
                        lanzaBolaScript.PlaySound(2, 1f);
                        a += 1;
                    }
                    else { }
                    timerCombo += Time.deltaTime;
                    GUI.DrawTexture(new Rect(Screen.width / 2 - 70, 125, 151, 119), x2);
                }
                else
                {
                    // Once the 2 s have passed, or the stage is already 1, the timer and sound
                    // guard reset and the stage is set to 1.
                    timerCombo = 0.0f;
                    pasodex2ax3 = 1;
                    a = 0;
                }
            }
            if (scoreScript.counterx3 == 0)
            {
                if (timerCombo < 2.0f && pasodex2ax3 == 1)
                {
                    timerCombo += Time.deltaTime;
                    GUI.DrawTexture(new Rect(Screen.width / 2 - 70, 125, 151, 119), x3);
                    if (a == 0)
                    {
                        lanzaBolaScript.PlaySound(2, 1f);
                        a += 1;
                    }
                    else { }
                }
                else
                {
                    // Whenever counterx3 is 0 and no x3 banner is running, the stage is held at 0
                    // and the timer cleared.
                    timerCombo = 0.0f;
                    pasodex2ax3 = 0;
                    a = 0;
                }
            }
            if (tripleFeed == true)
            {
                GUI.Label(new Rect(45, 45, 100, 100), "3", BigLed.label);
            }
            if (dobleFeed == true)
            {
                GUI.Label(new Rect(45, 45, 100, 100), "2", BigLed.label);
            }
            if (opcionesScript.inOpciones == false)
            {
                // The score is zero-padded to three digits: 7 shows as 007, and 42 as 042.
                if (scoreScript.score < 10)
                {
                    GUI.Label(new Rect(Screen.width / 2 - 113, 30, 100, 100), "00" + scoreStr, fontLed.label);
                }
                else if (scoreScript.score < 100)
                {
                    GUI.Label(new Rect(Screen.width / 2 - 113, 30, 100, 100), "0" + scoreStr, fontLed.label);
                }
                else
                {
                    GUI.Label(new Rect(Screen.width / 2 - 113, 30, 100, 100), scoreStr, fontLed.label);
                }
                // The two phases read as one clock: prefix 01: in phase one and 00: in phase two,
                // with an extra 0 below 10. Example: timerGame 7.4 in phase two gives timerStrg 7
                // and shows 00:07.
                if (timerGame > 10)
                {
                    if (pasaje30a60 <= 0)
                    {
                        GUI.Label(new Rect(Screen.width / 2+22, -20, 100, 200), "01:" + timerStrg, fontLed.label);
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width / 2+22, -20, 100, 200), "00:" + timerStrg, fontLed.label);
                    }
                }
                if (timerGame < 10)
                {
                    if (pasaje30a60 <= 0)
                    {
                        GUI.Label(new Rect(Screen.width / 2+22, -20, 100, 200), "01:0" + timerStrg, fontLed.label);
                    }
                    else
                    {
                        GUI.Label(new Rect(Screen.width / 2+22, -20, 100, 200), "00:0" + timerStrg, fontLed.label);
                    }

                }

                // The hoop distance appears only while looking at a hoop.
                if (lanzaBolaScript.lookingHoop1 == true)
                {
                    GUI.Label(new Rect(Screen.width / 2 + 119, 30, 100,100), disHoopStrg, fontLed.label);
                }
                else
                {
                }
                if (lanzaBolaScript.lookingHoop2 == true)
                {
                    GUI.Label(new Rect(Screen.width / 2 + 119, 30, 100,100), disHoopStrg, fontLed.label);
                }
                else
                {
                }
                // BarOn2 is drawn from the bar's bottom edge (y + 183) with a negative height, so
                // it fills upward. Example: power 0.5 with maxTime 1 gives a height of -91.5, half
                // of the 183 px bar.
                BarpowerOff2 = new Rect(Screen.width - 60, Screen.height - 185, 15, 183);
                initialHeigh = BarpowerOff2.height;
                GUI.DrawTexture(BarpowerOff2, BarOff2);
                GUI.DrawTexture(new Rect(BarpowerOff2.x + 17, BarpowerOff2.y, 38, 183), spec);
                GUI.DrawTexture(new Rect(BarpowerOff2.x, BarpowerOff2.y + 183, BarpowerOff2.width, -initialHeigh * (power / maxTime)), BarOn2);
            }

        if (gameOver == true)
				{
                // The results screen appears 4 s after gameOver; waitToShow keeps growing while it
                // is shown.
                waitToShow+= (Time.deltaTime);
				
				if(waitToShow>4.0f)
				{
                    timerParaBonificacionInt = Mathf.FloorToInt(timerParaBonificacion);
                    timerParaBonificacionStrg = timerParaBonificacionInt.ToString();
					//contadores puntuacion
					x2Counter = scoreScript.x2.ToString();
					x3Counter = scoreScript.x3.ToString();
                    // Final total: 2 per x2 combo, 3 per x3 combo, plus the score, plus the
                    // remaining bonus seconds only when the score exceeds 5. Example: x2 3, x3 2,
                    // bonus 12 and score 20 give 6 + 6 + 12 + 20 = 44.
                    if (scoreScript.score > 5)
                    {

                        finalScore = ((2 * scoreScript.x2) + (3 * scoreScript.x3) + timerParaBonificacionInt + scoreScript.score).ToString();
                    }
                    else
                    {

                        finalScore = ((2 * scoreScript.x2) + (3 * scoreScript.x3) + scoreScript.score).ToString();
                    }
						// The cursor is shown and unlocked so the Try Again button can be clicked.
						Cursor.visible = true;
						Screen.lockCursor = false;
						GUI.DrawTexture(new Rect(0,0, 800, 600), puntuacionMenu);
					
						GUI.Label(new Rect(350, 250, 500, 100), x2Counter +"       ("+2*scoreScript.x2+")", puntajeGUI.label);
						GUI.Label(new Rect(350, 305, 500, 100), x3Counter +"       ("+3*scoreScript.x3+")", puntajeGUI.label);
                        if (scoreScript.score > 5) {
                            GUI.Label(new Rect(350, 362, 500, 100), timerParaBonificacionStrg, puntajeGUI.label);
                        } else
                        {
                            GUI.Label(new Rect(350, 362, 500, 100), "0", puntajeGUI.label);
                        }
                        GUI.Label(new Rect(350, 420, 500, 100), scoreStr, puntajeGUI.label);  
						GUI.Label(new Rect(350, 480, 500, 100), finalScore+" Pts", puntajeGUI.label);
						if(GUI.Button (new Rect(290, 470, 250, 30),"Try Again!", normalButton.button))
						{
						// Loads the scene at build index 0.
						Application.LoadLevel(0);    
						}
				}
			}
		}
	}   
	/// <summary>
	/// Raises tripleFeed, which Update clears after 3 s and OnGUI shows as a large 3.
	/// </summary>
	public void FeedbackTriple()
	{
        tripleFeed = true;
	}
    /// <summary>
    /// Raises dobleFeed, which shares timerFeed with tripleFeed and shows as a large 2.
    /// </summary>
    public void FeedbackDoble()
    {
        dobleFeed = true;
    }
}
