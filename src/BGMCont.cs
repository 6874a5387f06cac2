using UnityEngine;

/// <summary>
/// The menu music, on the object named "BGM". It is kept across scenes so the music goes on from
/// the menu to the chapter map and the armory; a level destroys it. The first copy is the
/// Instance, and a copy that a scene brings while it lives destroys itself.
/// </summary>
public class BGMCont : MonoBehaviour {

	public static BGMCont Instance;

	void Awake () {
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
}
