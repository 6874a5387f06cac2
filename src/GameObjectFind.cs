/*
 * Provides an editor action that walks the direct children of parentObj and adds an AudioSource to
 * each child whose name starts with one of six prefixes. Each source gets the matching clip and
 * full 3D blending. Gate sources neither loop nor play on awake, while every other match loops and
 * plays on awake. Children matching no prefix are left unchanged.
 */
using UnityEngine;

public class GameObjectFind : MonoBehaviour {

	public Transform parentObj;

	public AudioClip chopper;
	public AudioClip Gate;
	public AudioClip Spike;
	public AudioClip Great;
	public AudioClip Spin_Wh;
	public AudioClip Wheel_Trap;

	/// <summary>
	/// The ContextMenu attribute lists AssignVal in this component's Inspector context menu, so it
	/// can run in the editor without play mode.
	/// </summary>
	[ContextMenu("AssignVal")]
	public void AssignVal()
	{
		// Iterating a Transform visits direct children only, not deeper descendants.
		foreach (Transform item in parentObj) {
			
			// Prefixes are tested in this order and the first match wins. StartsWith is
			// case-sensitive, so "chopper_1" matches nothing. GetComponent returns the first
			// AudioSource on the object, so an object that already had one gets these settings on
			// that earlier source.
			if (item.name.StartsWith ("Chopper")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = chopper;
				// A spatialBlend of 1 makes the source fully 3D, so its volume depends on the
				// listener's distance.
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				item.gameObject.GetComponent<AudioSource> ().loop = true;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = true;
			} else if (item.name.StartsWith ("Gate")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = Gate;
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				// With loop and playOnAwake both off, the gate stays silent until something calls
				// Play on this source.
				item.gameObject.GetComponent<AudioSource> ().loop = false;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = false;
			} else if (item.name.StartsWith ("Spike_Pe")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = Spike;
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				item.gameObject.GetComponent<AudioSource> ().loop = true;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = true;
			} else if (item.name.StartsWith ("Great_A")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = Great;
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				item.gameObject.GetComponent<AudioSource> ().loop = true;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = true;
			} else if (item.name.StartsWith ("Spin_Wh")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = Spin_Wh;
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				item.gameObject.GetComponent<AudioSource> ().loop = true;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = true;
			}
			else if (item.name.StartsWith ("Wheel_Trap")) {
				item.gameObject.AddComponent<AudioSource> ();
				item.gameObject.GetComponent<AudioSource> ().clip = Wheel_Trap;
				item.gameObject.GetComponent<AudioSource> ().spatialBlend = 1;
				item.gameObject.GetComponent<AudioSource> ().loop = true;
				item.gameObject.GetComponent<AudioSource> ().playOnAwake = true;
			}

		}




	}

}
