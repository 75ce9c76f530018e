using UnityEngine;

public class SetShadows : MonoBehaviour {
	public SaveLoad saver;
	void Start () {
		Shadows (saver.Shadows);
	}

	/// <summary>
	/// Applies to every active Renderer except those tagged "noshadow". The choice is stored in
	/// saver for the next Save.
	/// </summary>
	public void Shadows(bool on){
		Renderer rend;
		foreach (Renderer r in FindObjectsOfType(typeof(Renderer))) {
			rend = (Renderer)r;
			if(rend.gameObject.tag == "noshadow")
				continue;
			rend.receiveShadows = on;
			rend.castShadows = on;
		}
		saver.Shadows = on;
	}
}
