/*
 * Controls a top-down player character. Update keeps a 0–100 stamina value mirrored on a slider
 * and picks the speed for this frame: 1.7 walking, or 2.9 while Left Shift is held and stamina is
 * above 10. FixedUpdate reads the raw input axes and moves the transform by that speed. It also
 * sets the animator's direction and idle flags and moves the attached light to match the facing.
 * Both methods check Endgame; once it is true, input is ignored, and the character and its light
 * are hidden and its audio muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player2 : MonoBehaviour
{
    private bool facingright = true;
    private Animator myanimator;
    private Rigidbody2D myrigidbody;
    [SerializeField]
    public float movementspeed;
    /// <summary>
    /// Static, so every instance shares it: true while any axis input is non-zero, false when idle
    /// or after Endgame.
    /// </summary>
    public static bool moving = false;
    private float timer;
    public GameObject light;
    public bool Endgame;
    public Slider sld;
    public AudioSource myaudiosource;
    public AudioClip walk;
    bool keybutton = true;
    /// <summary>
    /// Kept between 0 and 100: it only drops while above 0 and only rises while below 100.
    /// </summary>
    int stamina = 100;
    /// <summary>
    /// Regeneration interval in seconds; from 0, a full refill takes at least 100 × 0.15 = 15 s.
    /// </summary>
    float limit = 0.15f;
    /// <summary>
    /// Drain interval in seconds; the timer resets after each point, so sprinting drains at most
    /// one point per frame.
    /// </summary>
    float drainlimit = 0.01f;
    int tmp = 0;

    void Start()
    {
        myanimator = GetComponent<Animator>();
        myrigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
       

        if (!Endgame)
        {
            sld.value = stamina;
            // Reset every frame, so any value set in the Inspector is overwritten here.
            movementspeed = 1.7f;
            // With 1–10 stamina, Shift still drains points but the speed stays at 1.7.
            if (Input.GetKey(KeyCode.LeftShift) && stamina <= 10 && stamina > 0)
            {
                timer += Time.deltaTime;
                if(timer >= drainlimit)
                {
                    tmp += (int)timer;
                    stamina--;
                    sld.value = stamina;
                    timer = 0;
                }
            }
          // Sprinting needs stamina above 10; from 100 it takes 90 drain ticks to reach that
          // threshold.
          if (Input.GetKey(KeyCode.LeftShift) && stamina > 10)
            {
                timer += Time.deltaTime;
                if (timer >= drainlimit)
                {
                    tmp += (int)timer;
                    stamina--;
                    timer = 0;
                }
                movementspeed = 2.9f;
            }
            else
            {
                // Runs whenever the sprint branch does not, including with Shift held at 10 or
                // less, using the same timer as the drain.
                timer += Time.deltaTime;
                if (timer >= limit)
                {
                    tmp += (int)timer;
                    if (stamina < 100)
                    {
                        stamina++;
                    }
                    timer = 0;
                }
            }
        }
        else
        {
            moving = false;
        }



    }

    private void FixedUpdate()
    {
        
        
        if (!Endgame)
        {
            // Raw axes are -1, 0 or 1, so the speed is not smoothed.
            float vertical = Input.GetAxisRaw("Vertical");
            float horizontal = Input.GetAxisRaw("Horizontal");
            // Moves the transform directly rather than through the Rigidbody2D; inside
            // FixedUpdate, Time.deltaTime is the fixed step.
            transform.position += new Vector3(horizontal * movementspeed * Time.deltaTime, vertical * movementspeed * Time.deltaTime, 0);
            // The checks run in order and later ones win: with horizontal -1 and vertical 1, Up is
            // set first, then Left clears it, so diagonals show the horizontal pose.
            if (horizontal > 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", true);
                light.transform.rotation = Quaternion.Euler(-.543f,28.918f,-103.506f);
                light.transform.localPosition = new Vector3(0.56f,-.22f,-.8631833f);
            }
            if (vertical > 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", true);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(-28.855f,2.07f,-18.773f);
                light.transform.localPosition = new Vector3(-.04733386f,0.2331516f,-.8631833f);
            }
            if (vertical < 0)
            {
                myanimator.SetBool("Down", true);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(28.853f,-2.093f,161.18f);
                light.transform.localPosition = new Vector3(0.08f,-.8f,-.8631833f);
            }
            if (horizontal < 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", true);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(-3.508f,-28.727f,69.14101f);
                light.transform.localPosition = new Vector3(-.49f,-.53f,-.8631833f);
            }

            
            // Turns whichever walk flag is still set into the matching idle flag, so the character
            // keeps facing its last direction.
            if (horizontal == 0 && vertical == 0)
            {

                if (myanimator.GetBool("Right") == true)
                {
                    myanimator.SetBool("Rightstay", true);
                    myanimator.SetBool("Upstay", false);
                    myanimator.SetBool("Downstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Up") == true)
                {
                    myanimator.SetBool("Upstay", true);
                    myanimator.SetBool("Rightstay", false);
                    myanimator.SetBool("Downstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Down") == true)
                {
                    myanimator.SetBool("Downstay", true);
                    myanimator.SetBool("Rightstay", false);
                    myanimator.SetBool("Upstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Left") == true)
                {
                    myanimator.SetBool("Leftstay", true);
                    myanimator.SetBool("Rightstay", false);
                    myanimator.SetBool("Upstay", false);
                    myanimator.SetBool("Downstay", false);
                }

                moving = false;
             
            }
            else
            {

                myanimator.SetBool("Leftstay", false);
                myanimator.SetBool("Rightstay", false);
                myanimator.SetBool("Upstay", false);
                myanimator.SetBool("Downstay", false);
                moving = true;
            }
        }

        else
        {
            // Repeats every fixed step once Endgame is set; zero alpha hides the sprite without
            // deactivating the object.
            light.SetActive(false);
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            myaudiosource.mute = true;
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating the x scale, only when the sign of the input differs from the
    /// current facing.
    /// </summary>
    private void flip(float horizontal)
    {
        if (horizontal > 0 && !facingright || horizontal < 0 && facingright)
        {
            facingright = !facingright;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
    /// <summary>
    /// PlayOneShot lets repeated steps overlap instead of restarting the clip.
    /// </summary>
    public void walksound()
    {
        myaudiosource.PlayOneShot(walk);
    }
}
