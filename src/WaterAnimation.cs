using UnityEngine;

/// <summary>
/// Scrolls the renderer's texture offset by a fixed amount every frame, so speed depends on frame
/// rate.
/// </summary>
public class WaterAnimation : MonoBehaviour {
	private Material water;
	public float wateroffsetSpeedX;
	public float wateroffsetSpeedY;
	// Use this for initialization
	void Start () {
		// Renderer.material gives this object its own material copy, so other water surfaces are
		// unaffected.
		water = GetComponent<Renderer>().material;
	}
	
	// Update is called once per frame
	void Update () {
		WaterAnim ();
	}

	void WaterAnim(){
		water.mainTextureOffset += new Vector2(wateroffsetSpeedX, wateroffsetSpeedY);
	}
}
