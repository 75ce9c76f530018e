/*
 * Opens the market details page for packageName when the banner is clicked.
 */
using UnityEngine;

public class LinkToMarket : MonoBehaviour {

	public string packageName;

	public void ClickBanner()
	{
		Application.OpenURL("market://details?id=" +packageName);

	}


}
