using UnityEngine;

/// <summary>
/// The chosen weapon and its stats, which the assault scene reads. One instance, made on first use.
/// </summary>
public class game_data {

	static game_data instance;

	public static game_data Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new game_data();
			}
			return instance;
		}
	}

	// Until a screen sets it, the weapon is the saved one (0 when unset).
	int ist_weapon_no = PlayerPrefs.GetInt("current_weapon");
	public int ist_clip_size;
	public int ist_damage;
	public int zoom;

	public int get_ist_weapon_no()
	{
		return ist_weapon_no;
	}

	public void set_ist_weapon_no(int weapon_no)
	{
		ist_weapon_no = weapon_no;
	}

}
