using UnityEngine;

public class Spinner : MonoBehaviour
{
    private float yAngle = 0;

	// Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
        // Turns 90 degrees per second, whatever the frame rate.
        yAngle += 90 * Time.deltaTime;
        transform.rotation = Quaternion.Euler( 0, yAngle, 0 );

	}
}
