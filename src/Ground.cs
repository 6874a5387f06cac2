/*
 * Unity component that only stores three public Inspector-editable values, with no behaviour.
 */
using UnityEngine;


public class Ground : MonoBehaviour
{
	public int laneDir;
	public int trackSize;
	public float xval;

}
