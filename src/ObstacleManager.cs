using UnityEngine;

/// <summary>
/// Holds the obstacles that the prison villain breaks through. Breaking one hides it and turns
/// off the BoxCollider of its trigger child; a continue from a checkpoint puts them back.
/// </summary>
public class ObstacleManager : MonoBehaviour {

	public GameObject[] obstacles;

	public void ObstaclesReset () {
		for (int i = 0; i < obstacles.Length; i++) {
			obstacles [i].SetActive (true);
			foreach (Transform child in obstacles [i].transform) {
				if (child.GetComponent<BoxCollider> () != null) {
					child.GetComponent<BoxCollider> ().enabled = true;
				}
			}
		}
	}
}
