/*
 * Switches shadows on the Buckets renderers only; Start applies the stored setting, and each call
 * records it on SaveLoad.
 */
using UnityEngine;

public class SetShadowsLevel5 : MonoBehaviour {
	public SaveLoad saver;
	public Renderer[] Buckets;
	void Start () {
		Shadows (saver.Shadows);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Shadows(bool on){
		foreach (Renderer b in Buckets) {
			b.receiveShadows = on;
			b.castShadows = on;
		}
		saver.Shadows = on;
	}
}
