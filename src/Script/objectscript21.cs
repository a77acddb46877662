/*
 * Spinning pickup: it turns 3° about Y every 0.05 s. On first contact with a Player-tagged
 * collider, it shows a canvas and adds one to the counter of the objectscript22 on Otherobject. It
 * then becomes invisible and untouchable.
 */
using UnityEngine;
using UnityEngine.UI;


public class objectscript21 : MonoBehaviour
{
    private float timer;
    public GameObject gamemanger;
    public GameObject canvasobject;
    public GameObject Door;
    public GameObject Otherobject;
    void Start()
    {
    }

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
            // Otherobject must carry objectscript22; that counter opens the door at 3.
            Otherobject.GetComponent<objectscript22>().counter++;
            Debug.Log("object3found");
            this.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            // Disabling the collider stops this pickup from counting twice.
            this.GetComponent<Collider2D>().enabled = false;
        }

    }
}
