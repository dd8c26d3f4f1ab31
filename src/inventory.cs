/*
 * Shows and sells upgrade levels for one weapon stat kept in PlayerPrefs under a key built from
 * weapon_number and inventory_name. Awake seeds the key with initial_value if it is missing.
 * OnEnable draws the bar, then shows either the next level's price or the maxed state.
 * upgrade_pressed reads that price back from the label. If total_coins covers it, it saves the
 * prepared level, redraws, deducts the coins and refreshes every show_values; otherwise it opens
 * the not-enough-coins panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour {

    public GameObject weapon_upgrade_panel;
    public string inventory_name;
    public int weapon_number = 1;
    public int initial_value = 1;
    public int final_value = 3;
    public Text upgrade_price_text;
    public int[] upgrade_prices;
    public GameObject upgrade_btn;
    public GameObject not_enough_coinobj;
    public Image bar_image;
    public Text percentage_text;
    
    string weapon_name;
    int next_invent_no;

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
        bar_image.fillAmount = invent_no * 0.2f;
        percentage_text.text = (bar_image.fillAmount * 100).ToString();

        if (invent_no < final_value)
        {
            invent_no++;
            // upgrade_prices is indexed by the next level, so with level 1 stored the label shows
            // upgrade_prices[2]; the array needs at least final_value + 1 entries.
            upgrade_price_text.text = upgrade_prices[invent_no].ToString();
        }
        else
        {
            upgrade_btn.SetActive(false);
            upgrade_price_text.text = "UPGRADED";
        }

        // Kept for upgrade_pressed; once final_value is reached it equals the stored level.
        next_invent_no = invent_no;
    }

    public void upgrade_pressed()
    {
        int coins = PlayerPrefs.GetInt("total_coins", 0);

        // The price is read from the label, so after maxing out the text "UPGRADED" reaches
        // int.Parse.
        int coins_req = int.Parse(upgrade_price_text.text);
       
        if (coins >= coins_req)
        {
            PlayerPrefs.SetInt(weapon_name, next_invent_no);
            fill_bar();
            
            coins = coins - coins_req;
            PlayerPrefs.SetInt("total_coins", coins);
            
            show_values[] s = FindObjectsOfType(typeof(show_values)) as show_values[];
            foreach (show_values sv in s)
            {
                sv.show();
            }
        }
        else
        {
            if (not_enough_coinobj != null)
            {
                not_enough_coinobj.SetActive(true);
                GameObject.FindGameObjectWithTag("nec").SendMessage("set_prev_panel", weapon_upgrade_panel);
                weapon_upgrade_panel.SetActive(false);
            }
        }
    }

}
