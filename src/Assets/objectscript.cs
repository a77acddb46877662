/*
 * Spins a collectible about y and hides it on player contact. counter tallies this pickup plus
 * those reported by objectscript2, and at 2 the Door's keyfound is set every frame.
 */
using UnityEngine;

public class objectscript : MonoBehaviour
{
    public GameObject gamemanger, canvasobject,Door;
    float timer;
    public int counter;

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
        if (counter == 2)
        {
            Door.GetComponent<Door>().keyfound = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            counter++;
            canvasobject.SetActive(true);
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            // Disabling the collider keeps the same pickup from counting twice.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
