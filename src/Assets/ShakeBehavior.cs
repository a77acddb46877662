/*
 * Sways cmp about z while either player's static moving flag is true. After TriggerShake, it
 * jitters the cached transform around its starting local position for a set time.
 */
using UnityEngine;

public class ShakeBehavior : MonoBehaviour
{
	Transform transform;
	public GameObject cmp;
	private Vector3 initialPosition;
	float timer;
	float shakeDuration = 0.0f;
	float shakeMagnitude = 0.7f, dampingSpeed = 1.0f;
	float limit = 0.5f;
	// Use this for initialization
	void Start()
	{

	}

	void OnEnable()
	{
		initialPosition = transform.localPosition;
	}
	void Awake()
	{
		if (transform == null)
		{
			transform = GetComponent(typeof(Transform)) as Transform;
			transform = cmp.transform;
		}
	}
	void Update()
    {
		if (Player2.moving || Player.moving)
        {
                float amount = UnityEngine.Random.Range(-0.25f, 0.25f);
                cmp.transform.Rotate(0, 0, amount);
				// Every 0.5 s the angle is pulled back by twice the opposite of that frame's
				// random amount. When neither player is moving, the rotation resets to zero.
				SwayBack(amount * -1);
		}
        else
        {
			cmp.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
	void SwayBack(float amount)
    {
		timer += Time.deltaTime;
		if (timer >= limit)
		{
			cmp.transform.Rotate(0, 0, 2 * amount);
			timer = 0f;
		}
	}
	void FixedUpdate() 
	{
		if (shakeDuration > 0) 
		{
			transform.localPosition = initialPosition + UnityEngine.Random.insideUnitSphere * shakeMagnitude;
			// With dampingSpeed 1, a TriggerShake lasts 2 seconds of fixed steps, and each offset
			// reaches at most 0.7 units.
			shakeDuration -= Time.deltaTime * dampingSpeed;
		}
		else
		{
			shakeDuration = 0f;
			transform.localPosition = initialPosition;
		}
		

	}
	public void TriggerShake()
	{
		shakeDuration = 2f;
        
    }
}
