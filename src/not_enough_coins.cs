using UnityEngine;

/// <summary>
/// The not-enough-coins panel (tagged "nec"): closing it shows again the panel it was opened from.
/// </summary>
public class not_enough_coins : MonoBehaviour {

	GameObject prev_panel;

	public void set_prev_panel(GameObject panel)
	{
		prev_panel = panel;
	}

	public void close_pressed()
	{
		this.gameObject.SetActive(false);
		prev_panel.SetActive(true);
	}

}
