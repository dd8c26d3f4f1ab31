// The start: does the engine's part for the game's scripts. It builds one scene, sets the fields as the
// inspector would, runs frames, presses what a player presses and prints what each script did.
// Usage: dotnet run --project example [android|ios]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Objects to activate together once set-up ends; make adds each one made with show left true,
	/// while those made with show: false stay hidden until a script opens them.
	/// </summary>
	static List<GameObject> shown = new List<GameObject>();

	// Objects are made inactive so that their fields are set before they wake; shown ones wake at the end of set-up.
	static GameObject make(string name, string tag = "Untagged", GameObject parent = null, bool show = true, float z = 0)
	{
		var g = new GameObject(name) { tag = tag };
		g.SetActive(false);
		g.transform.SetParent(parent?.transform);
		g.transform.position = new Vector3(0, 0, z);
		if (show)
		{
			shown.Add(g);
		}
		return g;
	}

	/// <summary>
	/// Makes a shown Text on a new object, with its text set before it wakes.
	/// </summary>
	static Text text(string name, string value = "", GameObject parent = null)
	{
		var t = make(name, parent: parent).AddComponent<Text>();
		t.text = value;
		return t;
	}

	/// <summary>
	/// Runs 0.02 s frames until the seconds are used up, so 0.1 gives about five frames; float
	/// rounding in the running sum can add one more.
	/// </summary>
	static void frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Host.run_frame(0.02f);
		}
	}

	static void Main(string[] args)
	{
		string platform = args.FirstOrDefault() ?? "";
		// "android" and "ios" pick the phone platforms and anything else the desktop one, which
		// decides whether the reward button shows and which store links are used.
		Application.platform = platform == "android" ? RuntimePlatform.Android : platform == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;

		var camera = make("camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<EZCameraShake.CameraShaker>();
		var click = camera.AddComponent<AudioSource>();
		camera.AddComponent<sound_manager>().click_sound = click;
		// A second sound_manager, tagged "interactive_sound", holds only the barrel sound, while
		// the camera's holds only the click, so each manager is set just for the sound it plays.
		var sound = make("sounds", "interactive_sound");
		var barrel_sound = sound.AddComponent<AudioSource>();
		sound.AddComponent<sound_manager>().barrel_sound = barrel_sound;

		make("player", "Player", z: 20);
		// The arrow at z 40 looks toward the player at z 20: the direction (0, 0, -20) gives a
		// half-turn about y, so it prints as facing (0.0, 0.0, -1.0).
		var arrow = make("arrow", z: 40).AddComponent<Arrow_disable>();
		// The wall and crate have colliders and no tag and the tree has neither, so by the
		// blocker-tag test only the first two should end up tagged "blocker".
		var level = make("level", "environment");
		make("wall", parent: level).AddComponent<MeshCollider>();
		make("crate", parent: level).AddComponent<BoxCollider>();
		make("tree", parent: level);
		make("blocker tags").AddComponent<AutoBlockerTag>();
		make("links").AddComponent<links>();
		make("remote more games").AddComponent<remote_more_games_global>();

		// The coin Text changes only when show_values.show() copies the saved "total_coins" into
		// it.
		var coins = make("coins").AddComponent<Text>();
		coins.gameObject.AddComponent<show_values>();
		// One not-enough-coins panel, tagged "nec", is shared by the weapon screen and the upgrade
		// panel.
		var nec = make("not enough coins", "nec", show: false);
		nec.AddComponent<not_enough_coins>();
		var level_selection = make("level selection", show: false);
		var loading = make("loading", show: false);
		loading.AddComponent<loading_screen>();
		// The bullet animation sits under the hidden loading screen, so it wakes only once loading
		// is shown; its templates are top-level objects, and copies get "(Clone)" added to their
		// names, which the count below relies on.
		var bullet_anim = make("bullet animation", parent: loading).AddComponent<loading_bullet_Anim>();
		bullet_anim.bullets = new[] { make("bullet 1"), make("bullet 2") };
		bullet_anim.Spawning_points = new[] { make("left", parent: loading, z: -5), make("right", parent: loading, z: 5) };
		// Its own 2D collider, passed below as the collision's otherCollider.
		var own_collider = bullet_anim.gameObject.AddComponent<Collider2D>();

		// Children of the hidden upgrade panel are activated with the rest but wake only when the
		// panel itself is shown, so every field set here is in place by then.
		var upgrade_panel = make("upgrade panel", show: false);
		var upgrade = upgrade_panel.AddComponent<inventory>();
		upgrade.weapon_upgrade_panel = upgrade_panel;
		upgrade.inventory_name = "damage";
		upgrade.upgrade_price_text = text("price", parent: upgrade_panel);
		upgrade.upgrade_prices = new[] { 0, 0, 100, 200 };
		upgrade.upgrade_btn = make("upgrade button", parent: upgrade_panel);
		upgrade.not_enough_coinobj = nec;
		upgrade.bar_image = make("damage bar", parent: upgrade_panel).AddComponent<Image>();
		upgrade.percentage_text = text("damage percentage", parent: upgrade_panel);
		// By the bar test, a saved clip-size level of 3 fills the bar to 0.6, reads 60 and is
		// handed to game_data.ist_clip_size.
		var stat = make("clip size bar", parent: upgrade_panel).AddComponent<bar_fill>();
		stat.inventory_name = "clipsize";
		stat.bar_image = make("clip size image", parent: upgrade_panel).AddComponent<Image>();
		stat.percentage_text = text("clip size percentage", parent: upgrade_panel);

		var screen = make("weapon screen");
		var weapons = screen.AddComponent<weapon_selection>();
		weapons.guns = Enumerable.Range(0, 4).Select(i => make("gun " + i, parent: screen, show: false)).ToArray();
		weapons.guns_activated_blip = Enumerable.Range(0, 4).Select(i => make("blip " + i, parent: screen, show: false)).ToArray();
		weapons.not_enough_coinobj = nec;
		weapons.level_selection_panel = level_selection;
		weapons.loading_obj = loading;
		weapons.upgrade_panel = upgrade_panel;

		// With is_any_panel_to_enable set, a watched video opens the reward panel; the fixed
		// reward in the tests is 10 coins.
		var reward = make("reward button").AddComponent<reward_video_interface>();
		reward.is_any_panel_to_enable = true;
		reward.panel_to_enable_for_reward = make("reward panel", show: false);
		reward.coins_text = text("reward coins", parent: reward.panel_to_enable_for_reward);

		var effect = make("explosion effect");
		// Barrels at z 40, 34 and 70: the first is shot below, the second lies 6 away like the
		// test's near barrel, the third 30 away.
		var barrels = new[] { 0, -6, 30 }.Select(z => make("barrel", "explosion_barrel", z: 40 + z).AddComponent<on_barrel_explode1>()).ToArray();
		foreach (var b in barrels)
		{
			b.destroy_prefab = effect;
		}
		// Enemies at z 43, 52, 60 and 37 lie 3, 12, 20 and 3 from the shot barrel; each gets a
		// Rigidbody, whose useGravity the barrel test sees turned on for a killed enemy.
		var enemies = new[] { 3, 12, 20 }.Select(z => make("soldier at " + z, "enemy_soldier", z: 40 + z)).Append(make("Enemy at 3", "Enemy", z: 37))
			.Select(g => { g.AddComponent<Rigidbody>(); return g.AddComponent<enemy_health>(); }).ToArray();

		// Wakes every shown object in creation order, each with its fields already set.
		shown.ForEach(g => g.SetActive(true));
		frames(0.1f);
		// Index of the last shown gun, or -1 when none is shown.
		Func<int> weapon = () => Array.FindLastIndex(weapons.guns, g => g.activeSelf);
		Action<string> print = what => Console.WriteLine($"{what}: coins {coins.text}, weapon {weapon()}");
		print("weapon screen");
		// Math.Max keeps the argument at least 2: with no gun or gun 0 shown it is 2, with gun 2
		// shown it is 3.
		weapons.next_weapon_btn_click(Math.Max(weapon(), 1) + 1);
		print("next");
		weapons.prev_weapon_btn_click();
		weapons.prev_weapon_btn_click();
		print("previous twice");

		weapons.next_weapon_btn_click(weapon() + 1);
		weapons.buy_weapon(text("price", "100"));
		print($"buy for 100 (not-enough-coins panel {(nec.activeSelf ? "open" : "closed")})");
		// close_pressed shows again whichever panel set_prev_panel recorded, so it is called only
		// while the panel is open.
		if (nec.activeSelf)
		{
			nec.GetComponent<not_enough_coins>().close_pressed();
		}

		weapons.upgrade_weapon(1);
		Console.WriteLine($"upgrade panel: damage {upgrade.percentage_text.text}%, price {upgrade.upgrade_price_text.text}; clip size {stat.percentage_text.text}%, game_data clip size {game_data.Instance.ist_clip_size}");
		if (upgrade.upgrade_btn.activeSelf)
		{
			upgrade.upgrade_pressed();
		}
		Console.WriteLine($"upgrade: damage level {PlayerPrefs.GetInt("weapon_1_damage")}, {upgrade.percentage_text.text}%, price {upgrade.upgrade_price_text.text}, not-enough-coins panel {(nec.activeSelf ? "open" : "closed")}, coins {coins.text}");
		if (nec.activeSelf)
		{
			nec.GetComponent<not_enough_coins>().close_pressed();
		}
		// Closes the upgrade panel and shows the weapon screen again by hand before the next
		// steps.
		upgrade_panel.SetActive(false);
		screen.SetActive(true);

		// On a phone with no ready video the button is hidden and this step is skipped.
		if (reward.gameObject.activeSelf)
		{
			reward.double_coins_pressed();
			Console.WriteLine($"rewarded video: panel shows {reward.coins_text.text} coins, {PlayerPrefs.GetInt("total_coins")} coins now");
			reward.panel_close_button();
		}
		Console.WriteLine($"reward button {(reward.gameObject.activeSelf ? "shown" : "hidden")}; rate us {links.rate_us_link}, more games {links.more_games_link}; more games 1 {links.more_games_link1}");

		// By the barrel test, nearby enemies die on the next frame and a barrel 6 away goes off
		// the frame after; 0.1 s covers both.
		barrels[0].explode_barrel();
		frames(0.1f);
		// Count(b => b) uses the Object bool conversion, false for destroyed components, so
		// exploded barrels drop out.
		Console.WriteLine($"barrel shot: {string.Join(", ", enemies.Select(e => $"{e.gameObject.name} {(e.is_dead ? "dead" : e.health + " health")}"))}; barrels left {barrels.Count(b => b)}, camera at {camera.transform.position}, sound {(barrel_sound.isPlaying ? "played" : "silent")}");
		// 1.5 s is 75 frames; the barrel test expects the camera back at rest within 60.
		frames(1.5f);
		Console.WriteLine($"camera back at {camera.transform.position}");

		weapons.back_pressed();
		Console.WriteLine($"back: level selection {(level_selection.activeSelf ? "shown" : "hidden")}, click {(click.isPlaying ? "played" : "silent")}");
		screen.SetActive(true);
		weapons.next_pressed();
		// Gives the loading screen time to spawn; the bullet test sees one bullet at once and
		// another after about a second.
		frames(2.1f);
		var bullets = GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name.StartsWith("bullet") && g.name.EndsWith("(Clone)"));
		Console.WriteLine($"next: scene {SceneManager.loaded_scene} loaded; game_data weapon {game_data.Instance.get_ist_weapon_no()}, clip size {game_data.Instance.ist_clip_size}, damage {game_data.Instance.ist_damage}, zoom {game_data.Instance.zoom}; more games 1 {links.more_games_link1}");
		// make puts "edge" on the shown list after it was used, so it stays inactive; only its
		// "bullet_Collider" tag matters, and by the bullet test such a touch destroys the
		// animation's object, so bullet_anim then converts to false.
		bullet_anim.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = make("edge", "bullet_Collider"), otherCollider = own_collider });
		Console.WriteLine($"loading screen: {bullets} bullets spawned, bullet animation {(bullet_anim ? "kept" : "removed")} on touching a bullet_Collider");

		Console.WriteLine($"tags: {string.Join(", ", level.GetComponentsInChildren<Transform>().Select(t => t.gameObject.name + " " + t.gameObject.tag))}");
		Console.WriteLine($"arrow faces {arrow.transform.forward}");
		arrow.disable_arrow();
		Console.WriteLine($"arrow {(arrow.gameObject.activeSelf ? "shown" : "hidden")} after disable_arrow");
	}
}
