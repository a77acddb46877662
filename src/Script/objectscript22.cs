/*
 * Central pickup that also tallies the other two: it counts its own collection plus the increments
 * from objectscript21 and objectscript23. Once counter equals exactly 3, it marks the Door22 on
 * Door as unlocked every frame. It spins and hides itself like the others.
 */
using UnityEngine;
using UnityEngine.UI;


public class objectscript22 : MonoBehaviour
{
    private float timer;
    public GameObject gamemanger;
    public GameObject canvasobject;
    public GameObject Door;
    public int counter;
    

    // Use this for initialization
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
            // About 60° per second, stepped in 3° increments.
            transform.Rotate(0, 3, 0);
        }
        // Checked every frame rather than at collection, so any script raising counter to 3
        // unlocks the door.
        if (counter == 3)
        {
            Door.GetComponent<Door22>().keyfound = true;
        }
        

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
       

        if (collision.gameObject.tag.Equals("Player"))
        {
            // Counts this pickup itself.
            counter++;
            canvasobject.SetActive(true);
           
            Debug.Log("object 1 found");
            this.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            this.GetComponent<Collider2D>().enabled = false;
        }
        
    }
}
