/*
 * Applies the shadow setting to every Renderer in the scene except those tagged "noshadow", and
 * records it on SaveLoad without writing the file.
 */
using UnityEngine;

public class SetShadows : MonoBehaviour {
	public SaveLoad saver;
	void Start () {
		Shadows (saver.Shadows);
	}

	public void Shadows(bool on){
		foreach (Renderer r in FindObjectsOfType(typeof(Renderer))) {
			if(r.gameObject.tag == "noshadow")
				continue;
			r.receiveShadows = on;
			r.castShadows = on;
		}
		saver.Shadows = on;
	}
}
