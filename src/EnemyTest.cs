using System.Collections;
using UnityEngine;

/// <summary>
/// A soldier on the track. It stands until a lane trigger (EnemyLaneScript) lets it run, then runs
/// at the hero; the hero's attack kills it (isAlive false) and its BoxCollider kills a hero who
/// runs into it. laneEnemyPos is its lane, -1, 0 or 1, as the hero's currentLane counts them.
/// </summary>
public class EnemyTest : MonoBehaviour {

	public HeroScript hero;
	public bool canVillainRun;
	public int laneEnemyPos;
	public bool isAlive = true;
	public float runSpeed = 4f;

	Vector3 startPos;

	void Awake () {
		startPos = transform.position;
		laneEnemyPos = LaneOf (transform.position.x);
	}

	int LaneOf (float x) {
		if (x < -1.1f) {
			return -1;
		} else if (x > 1.1f) {
			return 1;
		}
		return 0;
	}

	void Update () {
		// It runs down the track towards the hero, and stops once it or the hero is dead.
		if (canVillainRun && isAlive && !hero.isHeroDead) {
			transform.Translate (Vector3.back * runSpeed * Time.deltaTime, Space.World);
		}
	}

	/// <summary>
	/// Steps into the hero's lane; the lane counts once the soldier is there.
	/// </summary>
	public void VillainLaneChange () {
		StartCoroutine (MoveToLane (hero.currentLane));
	}

	IEnumerator MoveToLane (int lane) {
		float targetX = lane * 2.2f;
		while (Mathf.Abs (transform.position.x - targetX) > 0.05f) {
			transform.position = new Vector3 (Mathf.MoveTowards (transform.position.x, targetX, Time.deltaTime * 10f), transform.position.y, transform.position.z);
			yield return new WaitForSeconds (0.01f);
		}
		transform.position = new Vector3 (targetX, transform.position.y, transform.position.z);
		laneEnemyPos = lane;
	}

	/// <summary>
	/// Back alive and standing at its place, as at the start of the level.
	/// </summary>
	public void ResetEnemy () {
		StopAllCoroutines ();
		gameObject.SetActive (true);
		transform.position = startPos;
		laneEnemyPos = LaneOf (startPos.x);
		isAlive = true;
		canVillainRun = false;
		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<Animator> ().Rebind ();
	}
}
