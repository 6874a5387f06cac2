/*
 * When a collider tagged ChaseVillain enters, turns off its trigger control and copies canShowTwo
 * into hitAreaSelection.
 */
using UnityEngine;

public class ChaseVillainMovementTrigger : MonoBehaviour
{
	public ChaseVillain chaseVillain;
	public bool canShowTwo;
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("ChaseVillain"))
		{

			chaseVillain.canControlByTrigger = false;
			chaseVillain.hitAreaSelection = canShowTwo;
		}

	}
}
