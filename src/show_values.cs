using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin display: show() writes the saved coin total into the Text beside it.
/// </summary>
public class show_values : MonoBehaviour {

	public void show()
	{
		GetComponent<Text>().text = PlayerPrefs.GetInt("total_coins", 0).ToString();
	}

}
