using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerMovement : MonoBehaviour
{
    public Text text;
     CharacterController controller;
     [HideInInspector]
     public bool TouchControl = true;
    float gravity = 9f;
    float speed = 15f;
    Vector3 moveVector;
    float VerticalVelocity;
    float MovementSpeed = 10f;
    float TurningAngle = 20f;  
    bool isGrounded = true;
    Vector3 fp;   
    Vector3 lp;  
    float dragDistance; 
    Animator anim;

	// Use this for initialization
	void Start ()
    {
        anim = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        // Screen.height is an int, so this is integer math: a 1920 px tall screen gives a swipe
        // threshold of 384 px.
        dragDistance = Screen.height * 20 / 100;
    }

    // Update is called once per frame
    void Update ()
    {
        text.text = string.Empty + isGrounded;
        moveVector = Vector3.zero;

        // Pressing A or releasing D turns left, and the reverse turns right, so each press is
        // undone by its release.
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
            transform.Rotate(0, -TurningAngle, 0);
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyUp(KeyCode.A))
            transform.Rotate(0, TurningAngle, 0);

        if (controller.isGrounded)
        {
            // A small downward push keeps the controller touching the ground, so
            // CharacterController.isGrounded stays true between frames.
            VerticalVelocity = -0.05f;          
        }
        else
        {
            // Off the ground, downward speed grows by 9 units per second each second.
            VerticalVelocity -= gravity * Time.deltaTime; 
        }

        transform.Translate(Input.acceleration.x, 0, 0);

		// Touch input runs after the gravity step and before moveVector is built, so a tap's jump
		// velocity is used by this frame's Move.
		if (TouchControl) 
            TouchInp();

		else {
			MobileButtonInp ();
		}
        moveVector = Vector3.zero;
        moveVector.x = Input.GetAxisRaw("Horizontal") * MovementSpeed;
        moveVector.y = VerticalVelocity;
        moveVector.z = speed;

        // Sideways keys, vertical velocity and constant forward speed are all scaled by frame time
        // here.
        controller.Move(moveVector * Time.deltaTime);

        if (isGrounded)
        {
             anim.SetBool("IsGr", true);
        }
        
        else
        {
             anim.SetBool("IsGr", false);
        }

    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Ground")
        {
            // This flag is set true only by touching a collider tagged "Ground", and is cleared
            // only by a tap.
            isGrounded = true;
        }

    }

    void TouchInp()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);

            // Handle the Began touch phase
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;   //last touch position
            }
            // Handle the Ended touch phase
            if (touch.phase == TouchPhase.Ended)
            {
                lp = touch.position;  //last touch position

                // A release counts as a swipe if either axis moved past dragDistance; anything
                // shorter is a tap.
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            if (!isGrounded)
                                GetComponent<Animation>().Play("RoundSkate");
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe
                            // Swipe tricks play only while the flag says airborne, that is,
                            // between a tap and the next ground hit.
                            if (!isGrounded)
                                GetComponent<Animation>().Play("PlayerJump");
                        }
                        else
                        {   //Down swipe
                            Debug.Log("Down Swipe");
                        }
                    }
                }
                else
                {   //It's a tap as the drag distance is less than 20% of the screen height
                    Debug.Log("Tap");
                    if (isGrounded)
                        VerticalVelocity = 8;

                    isGrounded = false;
                }
            }
        }
    }

	void MobileButtonInp(){

	}

	public void RestartGame(){
        SceneManager.LoadScene("SnowBoarding");
	}
}
