using UnityEngine;

public class Orbit : MonoBehaviour
{
	public float degreesPerSecond = 10.0f; 

	// Update is called once per frame
	void Update()
	{
		// Orbits the world origin, not this object's own centre, at frame-rate independent speed.
		transform.RotateAround(Vector3.zero, Vector3.up, degreesPerSecond * Time.deltaTime); 
	} 
}
