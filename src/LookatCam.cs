using UnityEngine;

public class LookatCam : MonoBehaviour
{

	public GameObject myCam;

	// Update is called once per frame
	void Update()
	{
		// Runs every frame so the object keeps facing the camera as either one moves.
		transform.LookAt(myCam.transform);

	}
}
