/*
 * Turns this object to face the object tagged Player at start and again every 60 frames, and hides
 * it when disable_arrow is called.
 */
using UnityEngine;

public class Arrow_disable : MonoBehaviour {

	GameObject player;
	int counter=0;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");	
		if(player)
		{
			this.transform.LookAt(player.transform);
		}
	}
	
	
	void Update () {
		counter++;
		if(counter >= 60)
		{
			counter = 0;
			if(player)
			{
				this.transform.LookAt(player.transform);
			}
		}
	}

	public void disable_arrow()
	{
		this.gameObject.SetActive (false);
	}

}
