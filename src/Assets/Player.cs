/*
 * Reads keyboard input for a character. Update manages a 0–100 stamina pool shown on a slider and
 * picks walk or sprint speed. FixedUpdate moves the transform, sets directional and idle animator
 * bools, and aims the light. The static moving flag is read by ShakeBehavior to sway the camera,
 * and setting Endgame, as Ghost and Door do, stops input, hides the sprite and light and mutes
 * audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    private Animator myanimator;
    private Rigidbody2D myrigidbody;
    [SerializeField] public float movementspeed;
    private bool facingright = true;
    /// <summary>
    /// Static, so it is shared by every Player instance and holds whatever the last write set.
    /// </summary>
    public static bool moving = false;
    private bool keybutton = true;
    public GameObject light;
    public bool Endgame;
    public Slider sld;
    public AudioSource myaudiosource;
    public AudioClip walk;
    /// <summary>
    /// Stays between 0 and 100: draining needs stamina above 0, and regeneration stops at 100.
    /// </summary>
    int stamina = 100;
    /// <summary>
    /// One timer serves both drain and regeneration, so each reset to 0 restarts both paths.
    /// </summary>
    float timer, limit = 0.15f, drainlimit = 0.01f;
    int tmp = 0;
    // Start is called before the first frame update
    void Start()
    {
        myanimator = GetComponent<Animator>();
        myrigidbody = GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Endgame == false)
        {
            sld.value = stamina;
            // Reset every frame, so sprint speed only holds while the sprint branch below runs.
            movementspeed = 2f;
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // From 10 down to 1, shift still drains stamina, but the next check fails. Speed
                // then stays 2, and the else branch also runs its regeneration timer in the same
                // frame.
                if (stamina <= 10 && stamina > 0)
                {
                    timer += Time.deltaTime;
                    if (timer >= drainlimit)
                    {
                        tmp += (int)timer;
                        stamina--;
                        sld.value = stamina;
                        timer = 0f;
                    }
                }
            }
            if (Input.GetKey(KeyCode.LeftShift) && stamina > 10)
            {
                timer += Time.deltaTime;
                // Drains at most once per frame. At 60 frames per second each frame exceeds 0.01
                // s, so stamina falls by one per frame, from 100 to 10 in about 1.5 seconds.
                if (timer >= drainlimit)
                {
                    tmp += (int)timer;
                    stamina--;
                    timer = 0f;
                }
                movementspeed = 4;
            }
            else
            {
                timer += Time.deltaTime;
                // Adds one point per 0.15 s, so a refill from 0 to 100 takes about 15 seconds.
                if (timer >= limit)
                {
                    tmp += (int)timer;
                    if (stamina < 100)
                    {
                        stamina++;
                    }
                    timer = 0f;
                }
            }
        }
        else
        {
            moving = false;
        }
    }
    void FixedUpdate()
    {
        if (Endgame == false)
        {

            float VerticalInput = Input.GetAxisRaw("Vertical");
            float Horizontal = Input.GetAxisRaw("Horizontal");
            // Moves the transform directly rather than through the rigidbody; inside FixedUpdate,
            // Time.deltaTime is the fixed step.
            transform.position += new Vector3(Horizontal * movementspeed * Time.deltaTime, VerticalInput * movementspeed * Time.deltaTime, 0);
            if (Horizontal > 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", true);
                light.transform.rotation = Quaternion.Euler(-0.543f, 28.918f, -103.506f);
                light.transform.localPosition = new Vector3(0.56f, -0.22f, -0.8631833f);
            }

            // The checks run in order and each overwrites the bools, so with diagonal input the
            // last true check wins. For example, right with up shows Up, and left with up or down
            // shows Left.
            if (VerticalInput > 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", true);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(-28.855f, 2.07f, -18.773f);
                light.transform.localPosition = new Vector3(-0.04733386f, 0.2331516f, -0.8631833f);
            }
            if (VerticalInput < 0)
            {
                myanimator.SetBool("Down", true);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", false);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(28.853f, -2.093f, 161.18f);
                light.transform.localPosition = new Vector3(0.08f, -0.8f, -0.8631833f);

            }
            if (Horizontal < 0)
            {
                myanimator.SetBool("Down", false);
                myanimator.SetBool("Up", false);
                myanimator.SetBool("Left", true);
                myanimator.SetBool("Right", false);
                light.transform.rotation = Quaternion.Euler(-3.508f, -28.727f, 69.14101f);
                light.transform.localPosition = new Vector3(-0.49f, -0.53f, -0.8631833f);
            }
            // The directional bools stay set while idle, so the idle bool follows the last
            // direction moved.
            if (Horizontal == 0 && VerticalInput == 0)
            {
                if (myanimator.GetBool("Right"))
                {
                    myanimator.SetBool("Rightstay", true);
                    myanimator.SetBool("Upstay", false);
                    myanimator.SetBool("Downstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Up"))
                {
                    myanimator.SetBool("Upstay", true);
                    myanimator.SetBool("Rightstay", false);
                    myanimator.SetBool("Downstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Down"))
                {
                    myanimator.SetBool("Downstay", true);
                    myanimator.SetBool("Rightstay", false);
                    myanimator.SetBool("Upstay", false);
                    myanimator.SetBool("Leftstay", false);
                }
                if (myanimator.GetBool("Left"))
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
            // Hides the player with a fully transparent color instead of disabling the renderer.
            light.SetActive(false);
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            myaudiosource.mute = true;
        }
    }
    /// <summary>
    /// Mirrors the sprite by negating x scale only when the input points against facingright.
    /// </summary>
    private void flip(float horizontal)
    {
        if ((horizontal > 0 && !facingright) || (horizontal < 0 && facingright))
        {
            facingright = !facingright;
            Vector3 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
    }
    /// <summary>
    /// PlayOneShot lets repeated calls overlap instead of restarting the clip.
    /// </summary>
    public void walksound()
    {
        myaudiosource.PlayOneShot(walk);
    }
}
