/*
 * When a collider tagged EscapeVillain enters, turns off its trigger control and clears its
 * resetTimer.
 */
using UnityEngine;

public class EscapeVillainDistanceTrigger : MonoBehaviour
{
	public EscapeVillain escapeVillain;
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("EscapeVillain"))
		{
			escapeVillain.CanControlByTrigger = false;
			escapeVillain.resetTimer = false;
		}

	}

}
