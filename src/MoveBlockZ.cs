/*
 * Slides moveObstZ toward lower z once CallObstacleZ starts the coroutine. It steps blockMoveSpeed
 * units every 0.01 s until moveBy blocks are covered. StopObstacleZ freezes it in place.
 */
using UnityEngine;
using System.Collections;

public class MoveBlockZ : MonoBehaviour
{

	public GameObject moveObstZ;
	public float moveBy; // how many blocksize to move by
	public float blockSize; // actual block size
	public float blockMoveSpeed; // block translation speed --> lower the slower
	private float intialBlockPos;
	private float reachPosValue;
	private Vector3 currentObstPos;
	private bool isGameEnd;

	// Use this for initialization
	void Start()
	{
		currentObstPos = moveObstZ.transform.position;
		intialBlockPos = currentObstPos.z;
		// Converts blocks to units in place. For example, 3 blocks of size 2 give 6, so a start z
		// of 10 ends at 4.
		moveBy = moveBy * blockSize;
		reachPosValue = currentObstPos.z - moveBy;
	}

	IEnumerator MoveObstacleZ()
	{
		// blockMoveSpeed must be positive for i to fall and the loop to end.
		for (float i = intialBlockPos; i >= reachPosValue; i -= blockMoveSpeed)
		{
			// After a stop, the remaining iterations run without yielding and finish within the
			// same frame.
			if (!isGameEnd)
			{
				moveObstZ.transform.position = new Vector3(moveObstZ.transform.position.x, moveObstZ.transform.position.y, i);
				yield return new WaitForSeconds(0.01f);
			}
		}
	}

	public void CallObstacleZ()
	{
		StartCoroutine(MoveObstacleZ());
	}

	public void StopObstacleZ ()
	{
		isGameEnd = true;
	}
}
