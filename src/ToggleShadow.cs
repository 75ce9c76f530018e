/*
 * Sets the UI toggle to the shadow setting held by the "Saver" object's SaveLoad, on start and on
 * each Toggle call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleShadow : MonoBehaviour {
	private SaveLoad saver;
	public Toggle toggle;
	void Start () {
		saver = GameObject.Find ("Saver").GetComponent<SaveLoad> ();
		Toggle ();
	}
	public void Toggle(){
		saver = GameObject.Find ("Saver").GetComponent<SaveLoad> ();
		toggle.isOn = saver.Shadows;
	}
}
