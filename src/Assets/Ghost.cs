/*
 * Drives an enemy that patrols back and forth, stops and raises an alert marker when its target is
 * near, then chases the target and ends the game on contact. Each Update either patrols, turning
 * after leaving a Room-tagged trigger, or counts alert time, or steers toward the target.
 * EnemyInRange and KillRange query Physics2D circles and only count the exact GameObject held in
 * enemy. Endgame, which Door also sets, hides the ghost and its light.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    public Rigidbody2D myrigidbody;
    /// <summary>
    /// Patrol sign: 1 moves toward positive x and -1 toward negative x, and flip negates it.
    /// </summary>
    public int direction;
    public float movementspeed;
    public Animator myanimator;
    public bool flipp = false;
    public GameObject light;
    [SerializeField] private Transform[] attackAreas;
    [SerializeField] private float attackradius;
    [SerializeField] private Transform[] killarea;
    [SerializeField] private float killradus;
    [SerializeField] private LayerMask whatisenemy;
    bool enemyinrange;
    bool chase = false;
    public GameObject enemy, Player, Gameover, Alamat;
    public bool Endgame = false;
    public AudioSource ghostaudiosource;
    public AudioClip nani;
    /// <summary>
    /// Counts 0.1 s steps spent spotted. Nothing resets it, so after the first alert reaches 5, any
    /// later sighting starts a chase in that same frame.
    /// </summary>
    int alertcount = 0;
    private bool playonce = true;
    bool spotted =  false;
    float timer;
    float limit=0.1f;
    bool onam=false;

    // Start is called before the first frame update
    void Start()
    {
        myrigidbody = GetComponent<Rigidbody2D>();
        myanimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Sets the animator and light for the current direction, then reverses it. For example, with
    /// direction 1 it sets Left false and moves the light to local x 7.34 before direction becomes
    /// -1.
    /// </summary>
    private void flip()
    {
        if (direction == 1)
        {
            myanimator.SetBool("Left", false);
            light.transform.localPosition = new Vector3(7.34f, -0.04f, 0);
            light.transform.rotation = Quaternion.Euler(-0.199f, -58.294f, 0.323f);
        }
        else
        {
            myanimator.SetBool("Left", true);
            light.transform.localPosition = new Vector3(-5.98f, -0.04f, 0);
            light.transform.rotation = Quaternion.Euler(-0.199f, 58.294f, 0.323f);
        }
            direction *= -1;
    }
    private void handlemovement()
    {
        myrigidbody.velocity = new Vector2(direction * movementspeed, myrigidbody.velocity.y);
    }
    /// <summary>
    /// Leaving a Room trigger only raises flipp; the turn itself happens in the next patrol Update.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Room"))
        {
            flipp = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Endgame)
        {
            myrigidbody.velocity = new Vector2(myrigidbody.velocity.x, myrigidbody.velocity.y);
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            light.SetActive(false);
        }
        else
        {
            if (EnemyInRange())
            {
                if (!chase)
                {
                    spotted = true;
                    movementspeed = 0;
                }
            }
            if (spotted)
            {
                Alamat.SetActive(true);
                // At 60 frames per second each frame adds about 0.017 s, so alertcount rises every
                // 6 or 7 frames and reaches 5 after roughly half a second.
                timer += Time.deltaTime;
                if (timer >= limit)
                {
                    alertcount++;
                    timer = 0;
                }
                Debug.Log(alertcount);
            }
            if (chase)
            {
                KillRange();
                // Runs after the spotted block, so the alert marker stays hidden during a chase
                // even though spotted is still true.
                Alamat.SetActive(false);
                if (myrigidbody.transform.position.x != enemy.GetComponent<Rigidbody2D>().transform.position.x || myrigidbody.transform.position.y != enemy.GetComponent<Rigidbody2D>().transform.position.y)
                {

                    // Steers each axis separately at full movementspeed toward the target. An
                    // exactly equal coordinate leaves that velocity component as it was.
                    if (myrigidbody.transform.position.x > enemy.GetComponent<Rigidbody2D>().transform.position.x)
                    {
                        myrigidbody.velocity = new Vector2(-1 * movementspeed, myrigidbody.velocity.y);
                        myanimator.SetBool("Left", false);
                        light.transform.localPosition = new Vector3(7.34f, -0.04f, 0);
                        light.transform.rotation = Quaternion.Euler(-0.199f, -58.294f, 0.323f);
                    }
                    else if (myrigidbody.transform.position.x == enemy.GetComponent<Rigidbody2D>().transform.position.x)
                    {

                    }
                    else
                    {
                        myrigidbody.velocity = new Vector2(1 * movementspeed, myrigidbody.velocity.y);
                        myanimator.SetBool("Left", true);
                        light.transform.localPosition = new Vector3(-5.98f, -0.04f, 0);
                        light.transform.rotation = Quaternion.Euler(-0.199f, 58.294f, 0.323f);
                    }
                    if (myrigidbody.transform.position.y > enemy.GetComponent<Rigidbody2D>().transform.position.y)
                    {
                        myrigidbody.velocity = new Vector2(myrigidbody.velocity.x, -1 * movementspeed);
                    }
                    else if (myrigidbody.transform.position.y == enemy.GetComponent<Rigidbody2D>().transform.position.y)
                    {

                    }
                    else
                    {
                        myrigidbody.velocity = new Vector2(myrigidbody.velocity.x, 1 * movementspeed);
                    }
                }
            }
            else
            {
                if (flipp)
                {
                    flip();
                    flipp = false;
                }
                // If the target is still in range after five steps, the ghost chases at speed 1.6.
                // Nothing in this class sets chase back to false.
                if (alertcount >= 5 && EnemyInRange())
                {
                    Alamat.SetActive(false);
                    movementspeed = 1.6f;
                    chase = true;
                    KillRange();
                }
                // Because spotted stays true until this point, the ghost waits the full alert time
                // even if the target leaves at once, then resumes patrol at 1.6.
                if (alertcount >= 5 && !EnemyInRange())
                {
                    spotted = false;
                    Alamat.SetActive(false);
                    movementspeed = 1.6f;
                }
                handlemovement();
            }
        }
    }
    bool EnemyInRange()
    {
        // Returns on the first match, and ignores hits on other objects in the whatisenemy layers.
        foreach (Transform attackpoint in attackAreas)
        {
            foreach (Collider2D enemy in Physics2D.OverlapCircleAll(attackpoint.position, attackradius,whatisenemy))
            {
                if (enemy.gameObject == this.enemy)
                {
                    Debug.Log("enemy in range");
                    return true;

                }
            }
        }
        return false;
    }
    void KillRange()
    {
       foreach (Transform killpoint in killarea)
        {
            // Keeps looping after a match, so a hit at several kill points repeats the same
            // end-game steps.
            foreach (Collider2D enemy in Physics2D.OverlapCircleAll(killpoint.position,killradus,whatisenemy))
            {
                if (enemy.gameObject == this.enemy)
                {
                    Endgame = true;
                    this.Player.GetComponent<Player>().Endgame = true;
                    Debug.Log("killed");
                    Gameover.SetActive(true);
                }
            }
        }
    }
    void FixedUpdate()
    {
            if (spotted)
            {
                // playonce is never set back, so the clip plays once for the life of this
                // component.
                if (playonce)
                {
                    ghostaudiosource.PlayOneShot(nani);
                    playonce = false;
                }
            }
        
        
        }
}
