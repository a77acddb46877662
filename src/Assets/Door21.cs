/*
 * Opens once on keyfound, using the same one-shot opened flag, but has no enter handler, so this
 * door never shows Win or sets Endgame. It only lets the player through and closes behind them.
 */
using UnityEngine;

public class Door21 : MonoBehaviour
{
    public BoxCollider2D mbc;
    public Animator myanimator;
    public GameObject gamecenter, ghost, Bill, Win;
    public bool keyfound = false;
    int opened = 0;
    // Start is called before the first frame update

    void Start()
    {
        myanimator = GetComponent<Animator>();
        mbc = GetComponent<BoxCollider2D>();
        myanimator.SetBool("Open", true);
    }


    // Update is called once per frame
    void Update()
    {
        if (opened == 0)
        {
            if (keyfound)
            {
                mbc.isTrigger = true;
                myanimator.SetBool("Open", true);
                transform.position = (new Vector3(transform.position.x, transform.position.y, 1.1f));
                opened = 1;
            }
        }
    }
    /// <summary>
    /// Fires when the player leaves the trigger. The door turns solid and stays closed, because
    /// opened is already 1 and Update will not reopen it.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            Debug.Log("gooz");
            mbc.isTrigger = false;
            myanimator.SetBool("Open", false);
            transform.position = (new Vector3(transform.position.x, transform.position.y, 2.1f));
        }
    }
}
