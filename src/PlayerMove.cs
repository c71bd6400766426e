using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Simpler controller: constant gravity, touch gestures and a tilt translation, moving along
/// negative z.
/// </summary>
public class PlayerMove : MonoBehaviour
{

	CharacterController controller;
	Vector3 moveVector;
	float VerticalVelocity;
	float gravity = 9;
	float speed = 20;
	bool isGrounded;

	Vector3 fp;   //First touch position
	Vector3 lp;   //Last touch position
	float dragDistance;  //minDistance for a swipe

	[HideInInspector]
	public bool TouchControl =	true;
	// Use this for initialization
	void Start()
	{

		controller = GetComponent<CharacterController>();
		dragDistance = Screen.height * 20 / 100;
	}

	// Update is called once per frame
	void Update()
	{
		moveVector = Vector3.zero;
		// On the ground the fall restarts each frame, so it never builds up before an edge.
		if (controller.isGrounded)
			VerticalVelocity = 0;
		VerticalVelocity -= gravity * Time.deltaTime;
		
		// Tilt is applied as a direct translation every frame, so it scales with frame rate rather
		// than deltaTime.
		transform.Translate(Input.acceleration.x, 0, 0);
		if (TouchControl)
		{
			TouchInp();
		}
		else
		{
			MobileButtonInp();
		}
		
		moveVector = Vector3.zero;
		// Horizontal input is negated to match the negative-z travel direction; the factor 5 makes
		// it 5 times the forward speed.
		moveVector.x = -Input.GetAxisRaw("Horizontal") * speed * 5;
		moveVector.y = VerticalVelocity;
		moveVector.z = -speed;
		controller.Move(moveVector * Time.deltaTime);
	}
	public void SetSpeed(float baseSpeed)
	{
		// Speed is always 5 above the value passed in, e.g. SetSpeed(10) gives 15.
		speed = 5 + baseSpeed;
	}
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// isGrounded comes from "Ground" tags rather than the controller and is cleared only by a
		// tap.
		if(hit.gameObject.tag == "Ground")
		{
			isGrounded = true;
		}
	}
	void TouchInp()
	{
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
					if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))//If the horizontal movement is greater than the vertical movement...
					{
					
						if (lp.x > fp.x)  //If the movement was to the right
						{//Right swipe
							// Right and up swipes play stunt animations only in the air.
							if(!isGrounded)
								GetComponent<Animation>().Play("RoundSkate");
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
							if(!isGrounded)
								GetComponent<Animation>().Play("PlayerJump");
						}
						else
						{   //Down swipe
							Debug.Log("Down Swipe");
						}
					}
				}
				else
				{   //It's a tap
					Debug.Log("Tap");
					if (isGrounded)
					{
						VerticalVelocity = 8f;
					}
					isGrounded = false;
				}
			}
		}
	}
	void MobileButtonInp()
	{
		
	}
	public void RestartGame()
	{
		SceneManager.LoadScene("SnowBoarding");
	}
}
