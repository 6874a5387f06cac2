using UnityEngine;

/// <summary>
/// Keeps the main camera at its distance behind the hero along the track. The distance is taken
/// from where the camera stands on the first frame; x and y stay as they are, so lane changes,
/// jumps and the camera's own animations are not followed. Disabling the component stops the
/// follow (at the level end, so the hero runs off screen).
/// </summary>
public class MyCam : MonoBehaviour {

	public HeroScript hero;
	float offsetZ;
	bool hasOffset;

	void LateUpdate () {
		// Taken here and not in Start, so the start angle set by CamInitScript is in place first.
		if (!hasOffset) {
			offsetZ = transform.position.z - hero.transform.position.z;
			hasOffset = true;
		}
		transform.position = new Vector3 (transform.position.x, transform.position.y, hero.transform.position.z + offsetZ);
	}
}
