/*
 * Drives the snowboarder in the game scene. Each Update reads keyboard, tilt and touch input,
 * applies gravity and a slowly rising forward speed, moves the CharacterController, and mirrors
 * the state into Animator parameters. Collisions decide how the run goes: ramp tags enable the big
 * jump, obstacle tags set IsDead and open the game-over menu, and coin triggers add to the score
 * and the saved coin total. The ScoreConCopy component on the same object supplies the pause flag
 * and the score. PlayerPrefs hold the music setting, the high score and the coin total. Start must
 * run first, because it caches the controller, animator and menu objects that Update and the
 * game-over path use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JustMovement : MonoBehaviour
{
    /// <summary>
    /// Forward speed along z in units per second. SpeedControl raises it, JumpExcitementMsg picks
    /// its text from it, and death or game over sets it to 0.
    /// </summary>
    public float speed = 15f;
    /// <summary>
    /// Downward acceleration. While grounded, VerticalVelocity is pinned to its negative.
    /// </summary>
    float gravity = 14;
    /// <summary>
    /// Multiplier on device tilt (Input.acceleration.x) that gives the sideways speed. It is set to
    /// 0 at game over so tilting no longer steers.
    /// </summary>
    public float MovementSpeed = 8f;
    float AddSpeed = .5f;
    public GameObject ScoreMSG;
    public GameObject SnowParticleSys;
    public Text SpeedText;

    [HideInInspector]
    public bool IsDead;

     CharacterController controller;
     Vector3 moveVector;
     float VerticalVelocity;
     float CurrentAngle;
   
    ScoreConCopy Scontrol;
    Vector3 fp;   //First touch position
    Vector3 lp;   //Last touch position
    /// <summary>
    /// Minimum swipe length in pixels, set in Start to a fifth of the screen height. Shorter
    /// touches count as taps.
    /// </summary>
    float dragDistance;

    /// <summary>
    /// A value of 0 means the player has just landed. Update sets it to 1 after starting the
    /// landing animation, so that animation starts once per touchdown, and every airborne frame
    /// resets it to 0.
    /// </summary>
    int SuperLanding = 0;
   
    #region game
    Animator anim;
    bool OnRamp;
    bool OnRailing;

    /// <summary>
    /// Game-over menu objects, cached in Start while they are still active.
    /// </summary>
    GameObject[] PauseObjects;
    bool Lturn;
    bool Rturn;
    #endregion

    Vector3 CurrentAcc;
    Vector3 InitialAcc;
    // Use this for initialization
    void Start()
	{
        // The music preference is stored as the string "true" or "false".
        if (PlayerPrefs.GetString("music") == "true" )
        {
            GameObject.Find("SoundTrack").GetComponent<AudioSource>().Play();
        }
		else
		{
            GameObject.Find("SoundTrack").GetComponent<AudioSource>().Stop();
        }
        anim = GetComponent<Animator>();
        // FindGameObjectsWithTag only returns active objects, so the menu objects are collected
        // first and only then hidden. ShowPausedMenu reactivates them through this array.
        PauseObjects = GameObject.FindGameObjectsWithTag("RestartMenu");
        HidePausedMenu();
        Scontrol = GetComponent<ScoreConCopy>();
        controller = GetComponent<CharacterController>();
        // Integer arithmetic on the pixel height, e.g. 1080 * 20 / 100 = 216 pixels.
        dragDistance = Screen.height * 20 / 100;
        // On the first run the high score is seeded to 175, so a game over only records a new best
        // above that value.
        if (!PlayerPrefs.HasKey("PlayedBefore"))
        {
            PlayerPrefs.SetInt("PlayedBefore", 1);
            PlayerPrefs.SetInt("HighestScore", 175);
        }
        InitialAcc = Input.acceleration;
        CurrentAcc = Vector3.zero;
    }

    void Update()
    {
        SpeedText.text = string.Empty + speed;
        moveVector = Vector3.zero;
        if (controller.isGrounded)
        {            
            if (SuperLanding == 0)
            {
                SuperLanding++;
                anim.SetBool("SuperLanding", true);
                anim.SetBool("JustJump", false);
                anim.SetBool("JumpStunt", false);
            }
            // A constant downward velocity while grounded keeps the controller pressed into the
            // slope so isGrounded stays true. It stays at 14 units per second no matter how long
            // the board has been on the ground.
            VerticalVelocity = -gravity;
        }
        else
        {
            // In the air, velocity drops by 14 per second, so a ramp jump at 5 peaks after about
            // 0.36 s.
            VerticalVelocity -= gravity * Time.deltaTime;
            SuperLanding = 0;
            anim.SetBool("SuperLanding", false);
        }
        // Space gives the full jump only on a ramp, while LeftShift gives a small hop anywhere on
        // the ground. TouchInp produces the same two outcomes from an up swipe and a tap.
        if (Input.GetKeyDown(KeyCode.Space) && controller.isGrounded && OnRamp)
        {
            JumpExcitementMsg();
            VerticalVelocity = 5f ;
            anim.SetBool("JumpStunt",true);            
        }
        else if (Input.GetKeyDown(KeyCode.LeftShift) && controller.isGrounded)
        {
            VerticalVelocity = 1f;
            anim.SetBool("JustJump", true);
        }
        // After death the board stops and is held in a fixed forward-pitched pose. Steering,
        // acceleration and touch input are all skipped.
        if (IsDead)
		{
            SnowParticleSys.SetActive(false);
            speed = 0;
            transform.rotation = Quaternion.Euler(18, 0, 0);
		}
		else
		{
			// The lean only changes on the ground, off a railing, and while ScoreConCopy is not
			// paused.
			if (!OnRailing && controller.isGrounded && !GetComponent<ScoreConCopy>().IsPaused)
			{
                slideNrotate();
			}
            SpeedControl();
            TouchInp();
        }
        moveVector = Vector3.zero;
        if (!OnRailing)
        {
            // Sideways motion comes only from tilt. The A and D keys only change the lean in
            // slideNrotate.
            moveVector.x = Input.acceleration.x * MovementSpeed ;
        }
        moveVector.y = VerticalVelocity;
        moveVector.z = speed;
        // Move takes a displacement, so the velocity vector is scaled by the frame time.
        controller.Move(moveVector * Time.deltaTime);
       
        #region game
        anim.SetBool("IsGr", controller.isGrounded);
        anim.SetFloat("Speed", speed);
        anim.SetBool("IsDead", IsDead);
        #endregion
    }


    void LateUpdate()
    {
        
    }


    void SpeedControl()
    {
        if (speed > 25)
        {  
            AddSpeed = 0;
        }
        else if (!GetComponent<ScoreConCopy>().IsPaused) 
        {
            AddSpeed = .5f;          
            // Speed grows by 0.5 / 3, about 0.17, per second. Starting from 15 it takes roughly 60
            // seconds to pass 25, and after that it stops growing.
            speed = speed + (AddSpeed * Time.deltaTime / 3);
        }
    }
    void slideNrotate()
    {
         // Tilt beyond 0.1 in either direction, or the A/D keys, counts as a turn. Tilt within
         // ±0.1 returns the board upright.
         if (Input.GetKey(KeyCode.A) || Input.acceleration.x < -.1f)
         {
             SnowParticleSys.SetActive(true);
             SnowParticleSys.transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 97, -10);
             // A lerp factor of 4 * deltaTime covers a fraction of the remaining angle each frame,
             // about 6.7% at 60 fps, so the lean eases in rather than snapping.
             transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(16, -30, 10), 4 * Time.deltaTime);
             Lturn = true;
             Rturn = false;
         }
         else if (Input.GetKey(KeyCode.D) || Input.acceleration.x > .1f)
         {
            SnowParticleSys.SetActive(true);
            SnowParticleSys.transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, -97, 10);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(16, 30, -10), 4 * Time.deltaTime);
            Lturn = false;
            Rturn = true;
         }
         else
         {
            SnowParticleSys.SetActive(false);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(16, 0, 0), 4 * Time.deltaTime);
         }
        
    }
    /// <summary>
    /// Spawns a floating text for a ramp jump under the object tagged "Canavas" and destroys it
    /// after 3 seconds.
    /// </summary>
    void JumpExcitementMsg()
    {
        GameObject obj = Instantiate(ScoreMSG, transform.position, Quaternion.identity);
        obj.transform.parent = GameObject.FindGameObjectWithTag("Canavas").transform;
        #region text_options
        // Speeds below 20 get the first text, and speeds above 23 and below 32 get the second.
        // Everything else, including 20 to 23 and 32 or more, gets the last.
        if (speed < 20)
        {
            obj.GetComponent<Text>().text = "COOL!!!";
        }
        else if (speed > 23 && speed < 32)
        {
            obj.GetComponent<Text>().text = "*AMAZING*";
        }
        else
        {
            obj.GetComponent<Text>().text = "!!!UNSTOPPABLE!!!";
        }
        #endregion
        Destroy(obj, 3);
    }
    /// <summary>
    /// Tags on whatever the controller touches either set the ramp flag, end the run, or clear the
    /// ramp and railing flags.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Inclined")
        {
           
            OnRamp = true;
        }
        else if (hit.gameObject.tag == " Stone" || hit.gameObject.tag == "Tree")
            {
            GetComponent<AudioSource>().Play();
                IsDead = true;
                // Only the first collider found, checking box, then capsule, then mesh, is
                // disabled, so the controller stops colliding with that obstacle.
                if (hit.gameObject.GetComponent<BoxCollider>())
                {
                    hit.gameObject.GetComponent<BoxCollider>().enabled = false ;
                }
                else if(hit.gameObject.GetComponent<CapsuleCollider>())
                {
                    hit.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                }
                else if(hit.gameObject.GetComponent<MeshCollider>())
                {
                    hit.gameObject.GetComponent<MeshCollider>().enabled = false;
                }
                ShowPausedMenu();
            }
        else if (hit.gameObject.tag == "SuperJump")
        {
            OnRamp = true;
        }
        else
        {
            // Any other surface ends ramp eligibility, so the big jump is only available while the
            // board is touching a ramp.
            OnRailing = false;
            OnRamp = false;
        }
    }
    private void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.tag == "Coin")
        {
            GameObject.Find("TileManager").GetComponent<AudioSource>().Play();
            hit.gameObject.GetComponent<CoinScript>().enabled = true;
            // Each coin adds 50 to the run score and 1 to the saved coin total.
            GetComponent<ScoreConCopy>().PlayerScore = GetComponent<ScoreConCopy>().PlayerScore + 50;
            int coin= PlayerPrefs.GetInt("Coins");
            PlayerPrefs.SetInt("Coins", coin+1);
        }
    }
    /// <summary>
    /// Holding A or D tilts the board 0.6 degrees per call and snaps x to -1 or 1. With no key
    /// held, the board rotates back by 1 degree and x is set to 0.5 or -0.5, depending on which
    /// side of center it is or which way it leans (z between 340 and 360, or between 0 and 20).
    /// </summary>
    void RailingStunt(float center)
    {
        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(transform.rotation.x, transform.rotation.y, .6f);
            transform.position = new Vector3(-1, transform.position.y, transform.position.z);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(transform.rotation.x, transform.rotation.y, -.6f);
            transform.position = new Vector3(1, transform.position.y, transform.position.z);
        }
        else if (transform.position.x > center || (transform.rotation.eulerAngles.z > 340 && transform.rotation.eulerAngles.z < 360))
        {
            transform.Rotate(transform.rotation.x, transform.rotation.y, -1);
            transform.position = new Vector3(.5f, transform.position.y, transform.position.z);
        }
        else if (transform.position.x < center || (transform.rotation.eulerAngles.z > 0 && transform.rotation.eulerAngles.z < 20))
        {
            transform.Rotate(transform.rotation.x, transform.rotation.y, 1);
            transform.position = new Vector3(-.5f, transform.position.y, transform.position.z);
        }
    }
    /// <summary>
    /// Game over stops forward and sideways motion, shows the cached menu objects, and records the
    /// score.
    /// </summary>
    void ShowPausedMenu()
    {
        Loadads.GameOver();
        speed = 0;
        MovementSpeed = 0 ;
        for (int i = 0; i < PauseObjects.Length; i++)
        {
            PauseObjects[i].SetActive(true);
        }
        // The final score is parsed from the on-screen score text, and Convert.ToInt32 throws if
        // that text is not an integer.
        int finalScore = System.Convert.ToInt32(GameObject.Find("JustScore").GetComponent<Text>().text);
        if (finalScore > PlayerPrefs.GetInt("HighestScore"))
        {
            PlayerPrefs.SetInt("HighestScore", finalScore);
        }
        GameObject.Find("FailedUs").GetComponent<Text>().text = "Your Score " + finalScore ;
        GameObject.Find("High Score").GetComponent<Text>().text = "HIGH SCORE  " + PlayerPrefs.GetInt("HighestScore");
        GetComponent<ScoreConCopy>().CoinsOrAds();
    }
    void HidePausedMenu()
    {
        for (int i = 0; i < PauseObjects.Length; i++)
        {
            PauseObjects[i].SetActive(false);
        }
    }

    /// <summary>
    /// Reloads the current scene by index. Time.timeScale survives scene loads, so it is reset to 1
    /// first.
    /// </summary>
    public void RestartGame()
    {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraController>().ClickSound();
        Time.timeScale = 1;
        SceneManager.LoadScene(Application.loadedLevel);
    }

    /// <summary>
    /// Tracks one touch across frames: fp is set at Began, lp follows while the finger moves, and
    /// the gesture is classified at Ended.
    /// </summary>
    void TouchInp()
    {
        // Multi-touch is ignored, and fp and lp keep their values between gestures.
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
            {
                lp = touch.position;  //last touch position

                //Check if it's a drag
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {
                    // The larger axis decides the swipe direction. Horizontal swipes do nothing to
                    // the player.
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))//If the horizontal movement is greater than the vertical movement...
                    {
                        if (lp.x > fp.x)  //If the movement was to the right
                        {//Right swipe
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                        }
                    }
                    else //the vertical movement is greater than the horizontal movement
                    {
                        if (lp.y > fp.y)  //If the movement was up
                        {//Up swipe
                            // An up swipe matches the Space key: the big jump and the message
                            // happen only on a grounded ramp.
                            if (controller.isGrounded && OnRamp)
                            {
                                JumpExcitementMsg();
                                VerticalVelocity = 5f;
                                anim.SetBool("JumpStunt", true);
                            }
                        }
                        else
                        {   //Down swipe
                            Debug.Log("Down Swipe");
                        }
                    }
                }
                else
                {   //It's a tap
                    // A tap matches LeftShift: a small hop of 1, only when grounded.
                    if (controller.isGrounded)
                    {
                        VerticalVelocity = 1f;
                        anim.SetBool("JustJump", true);
                    }
                }
            }
        }
    }
}
