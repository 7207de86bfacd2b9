/*
 * Controls the cat each frame from the joystick, the jump flag and the Space key. It turns and
 * moves the transform directly, jumps with a Rigidbody force, picks Animator states through the
 * integer switch, and sets footstep volume and pitch. Movement spends energy through Control and
 * runs at half speed when Control.Energy is 50 or less. A coroutine meows at random intervals, and
 * Catch stops all control.
 */
using UnityEngine;
using System.Collections;

public class Char_TP : MonoBehaviour 
{
    public AudioClip walk;
	public float gravityForce;
    public float speedMove;
    /// <summary>
    /// speedMoveTemp and baseSpeedMove both keep the Inspector speed from Start, since speedMove
    /// itself is overwritten every moving frame.
    /// </summary>
    float speedMoveTemp;
	public float speedRotation;
	public float jumpForce;
    float baseSpeedMove;
	
    float jumpT;
    int jump;
	int anim;
	float g;
	CharacterController controller;
    float TpY;
    float jumpTimer;
    
    Vector3 upward;
    Vector3 transformTranslate;
    bool jumpMy;

    /// <summary>
    /// Respawn pose, taken again in Start; CarHit copies it to the body.
    /// </summary>
    public Vector3 charPositionVector;
    public Vector3 charRotationVector;
	
    public Animator animator;
    AudioSource audioSource;
    public bool isCatch;

    ObjectPhysics oPhy;
    Camera mainCamera;
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		controller = GetComponent<CharacterController>();
		animator.SetInteger("switch", 0);
		anim = 0;
		jump = 0;
        jumpTimer = 0.0f;

        charPositionVector = transform.position;
        charRotationVector = transform.eulerAngles;
        
        
	}

    void Start()
    {
        oPhy = FindObjectOfType<ObjectPhysics>();
        charPositionVector = transform.position;
        charRotationVector = transform.eulerAngles;
        mainCamera = Camera.main;
        speedMoveTemp = speedMove;
        baseSpeedMove = speedMove;
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(Cr_Meow());
    }

    IEnumerator Cr_Meow()
    {
        while(true)
        {
            // A new wait of 30 to 60 seconds is drawn before each meow; the loop ends only when
            // the coroutine stops with this object.
            yield return new WaitForSeconds(UnityEngine.Random.Range(30.0f, 60.0f));
            AudioM.PlaySound("meow");
        }
    }



    public void Catch()
    {
        // While isCatch is set, Update returns at once, so the cat stays idle and silent.
        isCatch = true;
        animator.speed = 1.0f;
        animator.SetInteger("switch", 0);
        audioSource.volume = 0.0f;
    }

    void Update()
    {
        if(isCatch)
        {
            return;
        }
        AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
        // No control while the base layer plays the Pee or Sleep state.
        if( animState.IsName("Pee") || animState.IsName("Sleep"))
        {
            return;
        }

		anim = 0;
        if(Control.Jump || Input.GetKey(KeyCode.Space))
		{
			// Control.Jump is cleared right after, so a button press counts once, while holding
			// Space jumps again as soon as the last jump has ended on the ground.
			if(jump == 0 && IsGrounded())
			{
				jump = 1;
                jumpT = 0;
                jumpMy = true;
				g = gravityForce;
				// The force tilts forward by half the stick's y: with y = 1 and jumpForce 300 it
				// is 150 along forward plus 300 up.
				GetComponent<Rigidbody>().AddForce(((JoystickTest.JoyXY().y * transform.forward/2)+Vector3.up) * jumpForce);
			}
            Control.Jump = false;
		}
        if(jumpMy)
        {
            jumpTimer += Time.deltaTime;

            animator.SetInteger("switch", 3);
            animator.speed = 1;     
            // The jump ends after more than 0.5 s once grounded, or after 3 s in any case.
            if((jumpTimer > 0.5f) && IsGrounded() || jumpTimer > 3.0f)
            {
                jumpTimer = 0.0f;
                jumpMy = false;
                jump = 0;
            }
        }


        if(!jumpMy)
        {
            
            if(Time.timeScale == 0)
				{
					return;
				}
				
				float abs = Mathf.Abs(JoystickTest.JoyXY().x);
				
				if(JoystickTest.JoyXY().x < 0)
				{
					transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * JoystickTest.JoyXY().x, 0);
					animator.SetInteger("switch", 1);
					animator.speed = -JoystickTest.JoyXY().x;
					anim = 2;
                    // Any turning or movement clears the eat flag, so input interrupts eating.
                    oPhy.eat = false;
				}				
				if(JoystickTest.JoyXY().x > 0)
				{
					transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * JoystickTest.JoyXY().x, 0);
					animator.SetInteger("switch", 1);
					animator.speed = JoystickTest.JoyXY().x;
					anim = 2;
                    oPhy.eat = false;
				}
				
				transformTranslate = Vector3.zero;

                if (Control.Energy > 50)
                {
                    speedMove = baseSpeedMove;
                }
                else
                {
                    speedMove = baseSpeedMove/2;
                }

				if(JoystickTest.JoyXY().y > 0)
				{    
					

                    Control.TicksHealthDown();

                    // This eases only slightly toward full speed: with base 0.1, half 0.05 and
                    // timeDelta 0.02, t is 0.016 and the speed becomes about 0.0508.
                    speedMove = Mathf.Lerp(speedMove, speedMoveTemp, 0.8f*OptiClass.timeDelta);

                    GetComponent<AudioSource>().volume = 1.0f;

                    // Past half stick the cat runs at speedMove times y; below that it walks at
                    // 0.4 plus a quarter of y, so y = 0.2 gives 0.45 of speedMove per frame.
                    if (JoystickTest.JoyXY().y > 0.5f)
                    {
                        transformTranslate = new Vector3(0,0, speedMove*JoystickTest.JoyXY().y);
                        transform.Translate(transformTranslate);
                        animator.SetInteger("switch", 2);
                        animator.speed = 0.6f + JoystickTest.JoyXY().y / 1.5f;
                        audioSource.pitch = 2;
                    }
                    else
                    {
                        transformTranslate = new Vector3(0, 0, speedMove *( 0.4f + JoystickTest.JoyXY().y/4));
                        transform.Translate(transformTranslate);
                        animator.SetInteger("switch", 1);
                        animator.speed = 0.9f + JoystickTest.JoyXY().y*2;
                        audioSource.pitch = 1.2f;
                    }
                    oPhy.eat = false;
				}
				if(JoystickTest.JoyXY().y < 0)
				{
                    

                    Control.TicksHealthDown();

                    speedMove = Mathf.Lerp(speedMove, speedMoveTemp, 0.8f * OptiClass.timeDelta);

                    GetComponent<AudioSource>().volume = 1.0f;

                    // Backwards mirrors this: y = -0.2 gives -0.45 of speedMove, and beyond -0.5
                    // it moves at speedMove times y.
                    if (JoystickTest.JoyXY().y > -0.5f)
                    {
                        transformTranslate = new Vector3(0, 0, speedMove * (JoystickTest.JoyXY().y / 4 - 0.4f));
                        transform.Translate(transformTranslate);
                        animator.SetInteger("switch", 1);
                        animator.speed = -JoystickTest.JoyXY().y * 2 + 0.9f;
                    }
                    else
                    {
                        transformTranslate = new Vector3(0, 0, speedMove * JoystickTest.JoyXY().y);
                        transform.Translate(transformTranslate);
                        animator.SetInteger("switch", 1);
                        animator.speed = 0.2f + -JoystickTest.JoyXY().y;
                    }     
                    oPhy.eat = false;
                    audioSource.pitch = 0.8f;
				}

                if (JoystickTest.JoyXY().x == 0)
                {
                    if (JoystickTest.JoyXY().y == 0)
                    {
                        // transformTranslate is still zero here, so the cat does not move;
                        // speedMove is rebuilt from the base on the next frame.
                        transform.Translate(transformTranslate);
                        speedMove = 0;
                        GetComponent<AudioSource>().volume = 0.0f;
                        animator.speed = 1;
                        if (!oPhy.eat)
                        {
                            animator.SetInteger("switch", 0);
                        }
                        else
                        {
                            animator.SetInteger("switch", 6);
                        }
                    }
                }




        }
	}
	
	bool IsGrounded() {
        // Grounded means a 0.1 unit downward ray from the origin hits the Default or the Static
        // layer, ignoring triggers.
        return Physics.Raycast(gameObject.transform.position, -Vector3.up, 0.1f,
               LayerMask.GetMask(new string[] { "Default" }), QueryTriggerInteraction.Ignore)
                || Physics.Raycast(gameObject.transform.position, -Vector3.up, 0.1f,
               LayerMask.GetMask(new string[] { "Static" }), QueryTriggerInteraction.Ignore);
    }

    public void Piss()
    {
        // Only logs; it changes no state.
        Debug.Log("Piss");
    }
   
	
}
