using UnityEngine;

/// <summary>
/// Holds the level's soldiers, so a continue from a checkpoint can put them all back.
/// </summary>
public class SoldierManagerScript : MonoBehaviour {

	public EnemyTest[] soldiers;

	/// <summary>
	/// Every soldier alive and standing at its place again. Levels without soldiers leave the
	/// array empty.
	/// </summary>
	public void EnemyResetScript () {
		if (soldiers == null) {
			return;
		}
		for (int i = 0; i < soldiers.Length; i++) {
			soldiers [i].ResetEnemy ();
		}
	}
}
