/*
 * Tests the weapon selection screen: browsing weapons, buying one with coins, starting the assault
 * and using the upgrade panel. The constructor builds the shared scene objects, and open seeds
 * PlayerPrefs and game_data before it creates the weapon_selection, so the screen reads the saved
 * weapon and coin count when it is made. Each test then presses buttons on the screen, or on the
 * inventory from upgrade_screen, and checks PlayerPrefs, game_data, the coin label and which
 * objects are active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The weapon screen, buying, starting the assault and the upgrade panel.</summary>
public class weapon_screen_tests : scene
{
	readonly Text coins_label;
	readonly AudioSource click;
	/// <summary>
	/// Slots 0 to 3 pair each gun with its blip by index. The panels array backs the three
	/// properties below.
	/// </summary>
	readonly GameObject[] guns, blips, panels;
	/// <summary>
	/// Stays inactive until a purchase or upgrade fails, so tests can read activeSelf as proof that
	/// the panel opened.
	/// </summary>
	readonly GameObject nec;
	GameObject level_selection => panels[0];
	GameObject loading => panels[1];
	GameObject upgrade_panel => panels[2];

	public weapon_screen_tests()
	{
		guns = objects(4);
		blips = objects(4);
		panels = objects(3);
		nec = new GameObject("not enough coins") { tag = "nec" };
		nec.SetActive(false);
		nec.AddComponent<not_enough_coins>();
		loading.AddComponent<loading_screen>();
		coins_label = text();
		coins_label.gameObject.AddComponent<show_values>();
		// The click sound belongs to the main camera's sound_manager, so click.isPlaying shows
		// that a button press played it.
		click = make<AudioSource>("camera", tag: "MainCamera");
		click.gameObject.AddComponent<Camera>();
		click.gameObject.AddComponent<sound_manager>().click_sound = click;
	}

	/// <summary>
	/// Both prefs and game_data are set before make, because the screen reads them when it is
	/// created.
	/// </summary>
	weapon_selection open(int saved_weapon, int coins)
	{
		PlayerPrefs.SetInt("current_weapon", saved_weapon);
		PlayerPrefs.SetInt("total_coins", coins);
		game_data.Instance.set_ist_weapon_no(saved_weapon);
		return make<weapon_selection>("weapon screen", w =>
		{
			w.guns = guns;
			w.guns_activated_blip = blips;
			w.not_enough_coinobj = nec;
			w.level_selection_panel = level_selection;
			w.loading_obj = loading;
			w.upgrade_panel = upgrade_panel;
		});
	}

	/// <summary>
	/// Single throws unless exactly one slot has both gun and blip active, so this call also checks
	/// that only one weapon is shown.
	/// </summary>
	int shown_weapon() => Enumerable.Range(0, 4).Single(i => guns[i].activeSelf && blips[i].activeSelf);

	[Fact]
	public void opens_on_the_saved_weapon_and_browses_round_both_ends()
	{
		var screen = open(3, 120);
		Assert.Equal("120", coins_label.text);
		Assert.Equal(3, shown_weapon());

		// From 3 this wraps to 1, and prev from 1 wraps to 3, so browsing never shows slot 0.
		screen.next_weapon_btn_click(4);
		Assert.Equal(1, shown_weapon());
		screen.prev_weapon_btn_click();
		Assert.Equal(3, shown_weapon());
		screen.prev_weapon_btn_click();
		Assert.Equal(2, shown_weapon());
	}

	[Fact]
	public void an_unset_weapon_shows_and_saves_weapon_1_and_browses_from_it()
	{
		// A saved weapon of 0 counts as unset. The screen is expected to show weapon 1 and save 1.
		var screen = open(0, 0);
		Assert.Equal(1, shown_weapon());
		Assert.Equal(1, PlayerPrefs.GetInt("current_weapon"));

		screen.prev_weapon_btn_click();
		Assert.Equal(3, shown_weapon());
	}

	[Fact]
	public void buying_with_enough_coins_unlocks_the_browsed_weapon_and_takes_the_price()
	{
		var screen = open(1, 500);
		screen.next_weapon_btn_click(2);
		// The price comes from the label text: 500 - 200 leaves 300.
		screen.buy_weapon(text("200"));

		Assert.Equal(1, PlayerPrefs.GetInt("weapons_unlocked_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("current_weapon"));
		Assert.Equal(2, game_data.Instance.get_ist_weapon_no());
		Assert.Equal(300, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal("300", coins_label.text);
		Assert.Equal(2, shown_weapon());
	}

	[Fact]
	public void buying_with_too_few_coins_opens_the_not_enough_coins_panel()
	{
		// 100 is below the 200 price, so nothing is unlocked or taken.
		var screen = open(1, 100);
		screen.next_weapon_btn_click(2);
		screen.buy_weapon(text("200"));

		Assert.False(PlayerPrefs.HasKey("weapons_unlocked_2"));
		Assert.Equal(100, PlayerPrefs.GetInt("total_coins"));
		Assert.True(nec.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
		Assert.True(click.isPlaying);

		nec.GetComponent<not_enough_coins>().close_pressed();
		Assert.False(nec.activeSelf);
		Assert.True(screen.gameObject.activeSelf);
	}

	[Fact]
	public void next_hands_the_weapon_to_game_data_and_loads_the_assault_and_back_opens_level_selection()
	{
		// Per-weapon prefs that next_pressed is expected to copy into game_data.
		PlayerPrefs.SetInt("weapon_2_clipsize", 3);
		PlayerPrefs.SetInt("weapon_2_damage", 2);
		PlayerPrefs.SetInt("weapon_2_zoom", 1);
		Application.platform = RuntimePlatform.Android;
		make<remote_more_games_global>("remote");
		frames(2);
		// Set after the remote script's two frames, so the check below shows that next_pressed
		// rewrites the link itself.
		links.more_games_link1 = "earlier";
		var screen = open(2, 0);
		screen.next_pressed();
		frames(1);

		// Order: weapon, clip size, damage, zoom.
		Assert.Equal(new[] { 2, 3, 2, 1 }, new[] { game_data.Instance.get_ist_weapon_no(), game_data.Instance.ist_clip_size, game_data.Instance.ist_damage, game_data.Instance.zoom });
		Assert.True(loading.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal("assult_scene", UnityEngine.SceneManagement.SceneManager.loaded_scene);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=com.example.promo", links.more_games_link1);
		Assert.True(click.isPlaying);

		screen.gameObject.SetActive(true);
		screen.back_pressed();
		Assert.True(level_selection.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
	}

	/// <summary>
	/// Every field is set before upgrade_weapon(2) opens the panel. The price shown is
	/// upgrade_prices[level + 1]: level 1 shows 100 and level 2 shows 250. The percentage is 20 per
	/// level.
	/// </summary>
	inventory upgrade_screen(weapon_selection screen, GameObject upgrade_btn)
	{
		var upgrade = upgrade_panel.AddComponent<inventory>();
		upgrade.weapon_upgrade_panel = upgrade_panel;
		upgrade.inventory_name = "damage";
		upgrade.weapon_number = 2;
		upgrade.upgrade_price_text = text();
		upgrade.upgrade_prices = new[] { 0, 0, 100, 250 };
		upgrade.upgrade_btn = upgrade_btn;
		upgrade.not_enough_coinobj = nec;
		upgrade.bar_image = make<Image>("bar");
		upgrade.percentage_text = text();
		screen.upgrade_weapon(2);
		return upgrade;
	}

	[Fact]
	public void upgrading_raises_the_level_until_the_last_and_takes_each_price()
	{
		// The button starts active, so the test can see it hidden at the last level.
		var upgrade_btn = objects(1, true)[0];
		var screen = open(2, 400);
		var upgrade = upgrade_screen(screen, upgrade_btn);
		Assert.Equal(2, GameManager.weapon_upgrade_no);
		Assert.True(upgrade_panel.activeSelf);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(new[] { "20", "100" }, new[] { upgrade.percentage_text.text, upgrade.upgrade_price_text.text });

		upgrade.upgrade_pressed();
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_2_damage"));
		Assert.Equal(new[] { "40", "250" }, new[] { upgrade.percentage_text.text, upgrade.upgrade_price_text.text });
		Assert.Equal(new[] { "300", "300" }, new[] { PlayerPrefs.GetInt("total_coins").ToString(), coins_label.text });

		upgrade.upgrade_pressed();
		Assert.Equal(3, PlayerPrefs.GetInt("weapon_2_damage"));
		// Level 3 is the last, so the label reads UPGRADED. Coins: 400 - 100 - 250 = 50.
		Assert.Equal(new[] { "60", "UPGRADED" }, new[] { upgrade.percentage_text.text, upgrade.upgrade_price_text.text });
		Assert.Equal(50, PlayerPrefs.GetInt("total_coins"));
		Assert.False(upgrade_btn.activeSelf);
	}

	[Fact]
	public void upgrading_with_too_few_coins_opens_the_not_enough_coins_panel()
	{
		// 99 is short of the 100 price for level 2, so the level stays at 1.
		var upgrade = upgrade_screen(open(2, 99), objects(1, true)[0]);
		upgrade.upgrade_pressed();

		Assert.Equal(1, PlayerPrefs.GetInt("weapon_2_damage"));
		Assert.Equal(99, PlayerPrefs.GetInt("total_coins"));
		Assert.True(nec.activeSelf);
		Assert.False(upgrade_panel.activeSelf);

		nec.GetComponent<not_enough_coins>().close_pressed();
		Assert.False(nec.activeSelf);
		Assert.True(upgrade_panel.activeSelf);
	}
}
