/*
 * Spins a second collectible, and on player contact adds to the counter of the objectscript on
 * Otherobject instead of keeping its own, then hides itself.
 */
using UnityEngine;

public class objectscript2 : MonoBehaviour
{
    public GameObject gamemanger, canvasobject, Door, Otherobject;
    float timer;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > 0.05)
        {
            timer = 0;
            transform.Rotate(0, 3, 0);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            canvasobject.SetActive(true);
            Otherobject.GetComponent<objectscript>().counter++;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            // Turning the collider off makes each pickup count only once.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
