/*
 * An editor helper run from the component's context menu. For each of four arrays, it spawns the
 * matching prefab at every old object's position and rotation, then destroys the old object right
 * away. The arrays are not cleared, so after a run their entries refer to destroyed objects.
 */
using UnityEngine;

public class TempInst : MonoBehaviour {

	public GameObject[] oldIdle;
	public GameObject[] oldidleLaneChange;
	public GameObject[] oldRun;
	public GameObject[] oldRunLaneChange;

	public GameObject idle;
	public GameObject idleLaneChange;
	public GameObject run;
	public GameObject runLanceChange;

	[ContextMenu("CreateInst")]
	public void CreateInst(){

		for(int i =0; i< oldIdle.Length; i++) {

			Instantiate(idle, oldIdle[i].transform.position, oldIdle[i].transform.rotation);
			// DestroyImmediate is needed because Destroy is not allowed in edit mode.
			DestroyImmediate(oldIdle[i]);
		}
	}

	[ContextMenu("CreateInstIdleLane")]
	public void CreateIdleLaneInst(){
		
		for(int i =0; i< oldidleLaneChange.Length; i++) {
			
			Instantiate(idleLaneChange, oldidleLaneChange[i].transform.position, oldidleLaneChange[i].transform.rotation);
			DestroyImmediate(oldidleLaneChange[i]);
		}
	}

	[ContextMenu("CreateInstRun")]
	public void CreateRunInst(){
		
		for(int i =0; i< oldRun.Length; i++) {
			
			Instantiate(run, oldRun[i].transform.position, oldRun[i].transform.rotation);
			DestroyImmediate(oldRun[i]);
		}
	}

	[ContextMenu("CreateInstRunLane")]
	public void CreateRunLaneInst(){
		
		for(int i =0; i< oldRunLaneChange.Length; i++) {
			
			Instantiate(runLanceChange, oldRunLaneChange[i].transform.position, oldRunLaneChange[i].transform.rotation);
			DestroyImmediate(oldRunLaneChange[i]);
		}
	}
}
