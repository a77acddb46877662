using UnityEngine;

/// <summary>
/// Camera that follows the object named "Bill". Start fails if no object has that name.
/// </summary>
public class Camera : MonoBehaviour
{
    [SerializeField] private float xmax, ymax, xmin, ymin;
    private Transform target;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Bill").transform;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Leads the target by 2 on x and clamps both axes to the bounds. z is kept so the camera's
        // depth stays fixed.
        transform.position = new Vector3(Mathf.Clamp(target.position.x+2,xmin,xmax), Mathf.Clamp(target.position.y, ymin, ymax), transform.position.z);
    }
}
