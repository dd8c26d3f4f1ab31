/*
 * Drives the weapon selection panel, where guns and guns_activated_blip are parallel arrays
 * indexed from 1. Only the current weapon's entries are meant to be active. On enable it refreshes
 * the coin displays and activates the weapon stored in game_data, falling back to 1. It then loads
 * that weapon's clip size, damage and zoom from PlayerPrefs into game_data. The arrow buttons
 * cycle current_weapon through 1..total_weapons. buy_weapon spends total_coins to unlock the shown
 * weapon, and next_pressed pushes the stats and starts loading assult_scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour
{
    
	public GameObject[] guns;
    public GameObject[] guns_activated_blip;
    public GameObject not_enough_coinobj;
        public static bool is_weapon_selection;
    int total_weapons = 3;
    int current_weapon;
    public GameObject level_selection_panel;
    public GameObject loading_obj;
    public GameObject upgrade_panel;

    void Awake()
    {

        // Index 0 is never shown, so with four entries total_weapons is 3, the highest selectable
        // index.
        total_weapons = guns.Length-1;
    }


    void OnEnable()
    {
        show_total_coins();
        activate_weapon();
        set_game_data_values();
    }

    public void activate_weapon()
    {
        int current_weapon = game_data.Instance.get_ist_weapon_no();

        for (int i = 1; i < guns.Length; i++)
        {

			// A stored number past the end of guns falls back to weapon 1 at i == 1; with
			// guns.Length 4 and a stored 7, weapon 1 is shown, and since the local is now 1,
			// weapons 2 and 3 are hidden.
			if (i == current_weapon || (i == 1 && current_weapon >= guns.Length)) {

                if (current_weapon < guns.Length)
                {
                    guns[current_weapon].SetActive(true);
                    guns_activated_blip[current_weapon].SetActive(true);
                }else
                {
                    current_weapon = 1;
                    guns[current_weapon].SetActive(true);
                    guns_activated_blip[current_weapon].SetActive(true);
                    Debug.Log("guns number is wrongly selected");
                }
                
			} else {
				guns [i].SetActive (false);
                guns_activated_blip[i].SetActive(false);
                

            }
		}

        // The local, possibly corrected value becomes the field the button handlers use.
        this.current_weapon = current_weapon;

        // A stored 0 shows and saves weapon 1 as current.
        if (current_weapon == 0)
        {
            this.current_weapon = 1;
            guns[this.current_weapon].SetActive(true);
            guns_activated_blip[this.current_weapon].SetActive(true);
        }
        PlayerPrefs.SetInt("current_weapon", this.current_weapon);
    }

    public void disable_all()
    {
        for (int i = 1; i < guns.Length; i++)
        {
            if (guns[i] != null)
            {
                guns[i].SetActive(false);
            }
        }
    }

    public void next_weapon_btn_click(int wep_no)
    {
        guns[current_weapon].SetActive(false);
        guns_activated_blip[current_weapon].SetActive(false);
        current_weapon = wep_no;
        // Wraps past the last weapon: wep_no 4 with total_weapons 3 selects weapon 1.
        if (current_weapon > total_weapons)
        {
            current_weapon = 1;
        }
        guns[current_weapon].SetActive(true);
        guns_activated_blip[current_weapon].SetActive(true);

        Camera.main.SendMessage("Click");
    }

    public void prev_weapon_btn_click()
    {
        guns[current_weapon].SetActive(false);
        guns_activated_blip[current_weapon].SetActive(false);
        current_weapon -=1;

        // Stepping back from weapon 1 reaches 0 and wraps to total_weapons.
        if (current_weapon <= 0)
        {
            current_weapon = total_weapons;
        }
        guns[current_weapon].SetActive(true);
        guns_activated_blip[current_weapon].SetActive(true);

        Camera.main.SendMessage("Click");
    }

    public void show_total_coins()
    {

        show_values[] s = FindObjectsOfType(typeof(show_values)) as show_values[];
        foreach (show_values sv in s)
        {
            sv.show();
        }

    }

    public void buy_weapon(Text coins_req)
    {
        int coins = PlayerPrefs.GetInt("total_coins", 0);
        // The price comes from a label's text, which must hold an integer string for int.Parse to
        // succeed.
        int coinsreq = int.Parse(coins_req.text);

        if (coins >= coinsreq)
        {

            // Marks the shown weapon unlocked and current in PlayerPrefs and game_data before
            // activate_weapon reads game_data back, so the display follows the purchase.
            PlayerPrefs.SetInt("weapons_unlocked_"+current_weapon.ToString(), 1);
            PlayerPrefs.SetInt("current_weapon", current_weapon);
            game_data.Instance.set_ist_weapon_no(current_weapon);

            disable_all();
            activate_weapon();
            

            coins = coins - coinsreq;
            PlayerPrefs.SetInt("total_coins", coins);

            show_total_coins();
        }
        else
        {
            if (not_enough_coinobj != null)
            {
                not_enough_coinobj.SetActive(true);
                // The object tagged nec is told which panel to return to before this one hides.
                GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", this.gameObject);
                this.gameObject.SetActive(false);
            }
        }

        Camera.main.SendMessage("Click");
    }

    public void set_game_data_values()
    {
        game_data.Instance.set_ist_weapon_no(current_weapon);
        // Keys look like weapon_2_clipsize, the same form inventory builds when its inventory_name
        // is clipsize, damage or zoom; a missing key reads as 0.
        game_data.Instance.ist_clip_size = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_clipsize");
        game_data.Instance.ist_damage = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_damage");
        game_data.Instance.zoom = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_zoom");
    }

    public void next_pressed()
    {
        set_game_data_values();

        this.gameObject.SetActive(false);
        loading_obj.SetActive(true);
        loading_obj.SendMessage("start_loading","assult_scene");

        Camera.main.SendMessage("Click");
    }

    public void back_pressed()
    {
        this.gameObject.SetActive(false);
        level_selection_panel.SetActive(true);

        Camera.main.SendMessage("Click");
    }

    public void rate_us_pressed()
    {
        Camera.main.SendMessage("Click");
    }

    public void upgrade_weapon(int num)
    {
        GameManager.weapon_upgrade_no = num;
        upgrade_panel.SetActive(true);
        this.gameObject.SetActive(false);
    }

}
