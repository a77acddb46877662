using UnityEngine;

/// <summary>
/// Same as Camera, but follows "Bill2".
/// </summary>
public class Camera2 : MonoBehaviour
{
    [SerializeField] private float xmax, ymax, xmin, ymin;
    private Transform target;
    float offset=2;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Bill2").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The lead comes from offset. For example, target x 5 gives 7 before clamping to
        // xmin..xmax.
        transform.position = new Vector3(Mathf.Clamp(target.position.x + offset, xmin, xmax), Mathf.Clamp(target.position.y, ymin, ymax), transform.position.z);
    }
}
