using UnityEngine;

public class waterMoveSampleScript : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Uses the second material, so the renderer needs at least two; renderer.materials gives
		// per-object copies.
		Vector2 offset = GetComponent<Renderer>().materials[1].mainTextureOffset;
		// A fixed step per frame, so the scroll speed depends on the frame rate.
		offset.y += 0.005f;
		GetComponent<Renderer>().materials[1].mainTextureOffset = offset;

	}
}
