/*
 * Scrolls two lava meshes along x and makes their texture scale pulse.
 */
using UnityEngine;

public class LavaAnimation : MonoBehaviour {
	
	public Transform Lava1;
	public Transform Lava2;
	private Material[] materials;
	private float scaleY;

	void Start()
	{
		materials = new Material[2] 
		{ 
			Lava1.GetComponent<MeshRenderer>().material, 
			Lava2.GetComponent<MeshRenderer>().material 
		};
	}
	
	void Update () 
	{
		Lava1.position += new Vector3(0.5f * Time.deltaTime, 0, 0);
		Lava2.position += new Vector3(0.5f * Time.deltaTime, 0, 0);

		// At 0.5 units per second, going from -1 to 1 takes 4 seconds. The reset also sets y and z
		// to 0.
		if(Lava1.position.x >= 1)
			Lava1.position = new Vector3(-1, 0, 0);

		if(Lava2.position.x >= 1)
			Lava2.position = new Vector3(-1, 0, 0);

		// The vertical scale moves between 0.99 and 1.01.
		scaleY = Mathf.Sin (Time.time) * 0.01f + 1;
		foreach(Material material in materials)
			material.mainTextureScale = new Vector2 (1, scaleY);
	}
}
