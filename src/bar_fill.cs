/*
 * Seeds one weapon stat's PlayerPrefs key, named from weapon_number and inventory_name, with
 * initial_value on Awake if it is absent; each time the object is enabled, it draws the stored
 * level as bar fill and percentage text and copies it into game_data's ist_clip_size.
 */
using UnityEngine;
using UnityEngine.UI;

public class bar_fill : MonoBehaviour {

    public string inventory_name;
    public int weapon_number = 1;
    public int initial_value = 1;
    public int final_value = 3;
    public Image bar_image;
    public Text percentage_text;

    string weapon_name;

    void Awake()
    {
        weapon_name = "weapon_" + weapon_number.ToString() + "_" + inventory_name;

        set_player_prefs();
    }

    // Use this for initialization
    void Start ()
    {
		
	}

    void OnEnable()
    {
        fill_bar();
    }

    public void set_player_prefs()
    {
        if (!PlayerPrefs.HasKey(weapon_name))
        {
            PlayerPrefs.SetInt(weapon_name, initial_value);
        }
    }

    public void fill_bar()
    {
        int invent_no = PlayerPrefs.GetInt(weapon_name);
        game_data.Instance.ist_clip_size = invent_no;
        // Each level is a fifth of the bar, so stored level 3 gives fill 0.6 and text 60.
        bar_image.fillAmount = invent_no * 0.2f;
        percentage_text.text = (bar_image.fillAmount * 100).ToString();

        if (invent_no < final_value)
        {
            invent_no++;
        }
    }

}
