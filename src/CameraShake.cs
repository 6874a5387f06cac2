using UnityEngine;

/// <summary>
/// Shakes the camera sideways and up and down for shakeDuration seconds on a hit, then puts it
/// back where it was. Only the shake's own offset is added and taken away, so following the hero
/// goes on meanwhile.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeDuration = 0.3f;
	public float shakeAmount = 0.15f;
	float shakeTimer;
	Vector3 shakeOffset;

	public void DoShake () {
		shakeTimer = shakeDuration;
	}

	void Update () {
		transform.position -= shakeOffset;
		shakeOffset = Vector3.zero;
		if (shakeTimer > 0) {
			shakeTimer -= Time.deltaTime;
			shakeOffset = new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			transform.position += shakeOffset;
		}
	}
}
