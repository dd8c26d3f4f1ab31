/*
 * Each test starts from the empty scene and fresh PlayerPrefs file of its base class, builds
 * components whose fields are set before they wake, drives the frame loop with frames() and then
 * checks object states, PlayerPrefs, game_data and the static link fields. Some checks depend on
 * frame order, such as a barrel set off one frame after another, and random results are checked by
 * range or pattern. The link fields are static and outlive Host.clear, so tests seed them with
 * "earlier" to see whether they change.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stat bar, rewarded video, store links, remote more-games link, barrel, loading-screen bullets, blocker tags and arrow.</summary>
public class scene_tests : scene
{
	[Fact]
	public void stat_bar_shows_the_saved_level_and_hands_it_to_game_data()
	{
		// A saved level of 3 gives fill 0.6 and "60", so each level counts 20 percent.
		PlayerPrefs.SetInt("weapon_1_clipsize", 3);
		var bar = make<bar_fill>("bar", b => { b.inventory_name = "clipsize"; b.bar_image = make<Image>("image"); b.percentage_text = text(); });
		Assert.Equal(0.6f, bar.bar_image.fillAmount);
		Assert.Equal("60", bar.percentage_text.text);
		Assert.Equal(3, game_data.Instance.ist_clip_size);

		// With no saved zoom, initial_value 2 is written under "weapon_1_zoom" and shows as 40.
		var unset = make<bar_fill>("bar", b => { b.inventory_name = "zoom"; b.initial_value = 2; b.bar_image = make<Image>("image"); b.percentage_text = text(); });
		Assert.Equal(2, PlayerPrefs.GetInt("weapon_1_zoom"));
		Assert.Equal("40", unset.percentage_text.text);
	}

	/// <summary>
	/// The panel starts inactive; the button's visibility is checked right after make, with no
	/// frame run, so it is settled while the button wakes.
	/// </summary>
	reward_video_interface reward_button(Action<reward_video_interface> set)
	{
		var panel = objects(1)[0];
		return make<reward_video_interface>("reward button", r => { r.panel_to_enable_for_reward = panel; r.coins_text = text(); set(r); });
	}

	/// <summary>
	/// On Android an unready video hides the button, on iPhone a ready one shows it, and on the
	/// desktop it shows even without a video.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, false, false)]
	[InlineData(RuntimePlatform.IPhonePlayer, true, true)]
	[InlineData(RuntimePlatform.LinuxPlayer, false, true)]
	public void the_reward_button_shows_on_phones_only_while_a_video_is_ready(RuntimePlatform platform, bool ready, bool shown)
	{
		Application.platform = platform;
		Advertisements.Instance.video_ready = ready;
		Assert.Equal(shown, reward_button(r => { }).gameObject.activeSelf);
	}

	[Fact]
	public void a_watched_video_opens_the_reward_panel_and_adds_fixed_or_random_coins_and_close_hides_both()
	{
		// 5 saved coins plus the fixed reward of 10 give 15, and the panel reads "10".
		PlayerPrefs.SetInt("total_coins", 5);
		var fixed_reward = reward_button(r => r.is_any_panel_to_enable = true);
		fixed_reward.double_coins_pressed();
		Assert.True(fixed_reward.panel_to_enable_for_reward.activeSelf);
		Assert.Equal("10", fixed_reward.coins_text.text);
		Assert.Equal(15, PlayerPrefs.GetInt("total_coins"));

		fixed_reward.panel_close_button();
		Assert.False(fixed_reward.gameObject.activeSelf);
		Assert.False(fixed_reward.panel_to_enable_for_reward.activeSelf);

		// Random.Range excludes its end, so 20 to 23 gives 20, 21 or 22, added to the 15 already
		// saved.
		var random_reward = reward_button(r => { r.is_any_panel_to_enable = r.random_coins_or_not = true; r.random_range_start = 20; r.random_range_end = 23; });
		random_reward.double_coins_pressed();
		int given = int.Parse(random_reward.coins_text.text);
		Assert.InRange(given, 20, 22);
		Assert.Equal(15 + given, PlayerPrefs.GetInt("total_coins"));
	}

	[Fact]
	public void a_double_coins_video_hides_the_button_and_an_unfinished_video_gives_nothing()
	{
		var double_coins = reward_button(r => { r.is_double_coins = r.is_any_panel_to_enable = true; });
		double_coins.double_coins_pressed();
		Assert.False(double_coins.gameObject.activeSelf);
		Assert.False(double_coins.panel_to_enable_for_reward.activeSelf);

		// The temporary prefs file starts empty, so the total reads 0 when nothing was paid.
		Advertisements.Instance.watched_to_end = false;
		var unfinished = reward_button(r => r.is_any_panel_to_enable = true);
		unfinished.double_coins_pressed();
		Assert.True(unfinished.gameObject.activeSelf);
		Assert.False(unfinished.panel_to_enable_for_reward.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
	}

	[Fact]
	public void store_links_follow_the_store_and_the_iphone()
	{
		// Seeded so the test can see that the Amazon store leaves more_games_link1 unchanged.
		links.more_games_link1 = "earlier";
		make<links>("links", l => l.plate_form = links.game_for.amazon);
		frames(1);
		Assert.Equal(new[] { "amzn://apps/android?p=com.example.gunner", "amzn://apps/android?p=com.example.gunner&showAll=1", "earlier" },
			new[] { links.rate_us_link, links.more_games_link, links.more_games_link1 });

		make<links>("links");
		frames(1);
		Assert.StartsWith("https://play.google.com/store/apps/details", links.rate_us_link);
		Assert.StartsWith("https://play.google.com/store/apps/developer", links.more_games_link1);

		Application.platform = RuntimePlatform.IPhonePlayer;
		make<links>("links", l => l.ios_rate_app = "42");
		frames(1);
		Assert.Equal("itms-apps://itunes.apple.com/app/id42", links.rate_us_link);
		Assert.StartsWith("itms-apps://", links.more_games_link1);
	}

	[Fact]
	public void on_android_a_promotion_page_becomes_the_more_games_link()
	{
		// The base class points PROMOTION_SERVER at local promotion pages, so the chosen link is
		// one of the three promo ids.
		Application.platform = RuntimePlatform.Android;
		links.more_games_link1 = "earlier";
		make<remote_more_games_global>("remote");
		frames(2);
		Assert.Matches("^https://play.google.com/store/apps/details\\?id=com.example.promo[123]$", links.more_games_link1);
	}

	/// <summary>
	/// A download that fails on Android, or a desktop player, leaves the seeded link as it was.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, "file:///nowhere")]
	[InlineData(RuntimePlatform.LinuxPlayer, null)]
	public void a_failed_download_or_another_platform_leaves_the_link(RuntimePlatform platform, string server)
	{
		Application.platform = platform;
		if (server != null)
		{
			Environment.SetEnvironmentVariable("PROMOTION_SERVER", server);
		}
		links.more_games_link1 = "earlier";
		make<remote_more_games_global>("remote");
		frames(2);
		Assert.Equal("earlier", links.more_games_link1);
	}

	/// <summary>
	/// Named after its tag, with a Rigidbody for the kill check.
	/// </summary>
	enemy_health enemy(string tag, float x, float y, float z)
	{
		var e = make<enemy_health>(tag, tag: tag);
		e.transform.position = new Vector3(x, y, z);
		e.gameObject.AddComponent<Rigidbody>();
		return e;
	}

	[Fact]
	public void a_shot_barrel_kills_near_soldiers_hurts_far_ones_sets_off_near_barrels_shakes_and_sounds()
	{
		var camera = make<EZCameraShake.CameraShaker>("camera");
		var sound = make<AudioSource>("sound", tag: "interactive_sound");
		sound.gameObject.AddComponent<sound_manager>().barrel_sound = sound;
		var effect = new GameObject("effect");
		Func<string, on_barrel_explode1> barrel = name => make<on_barrel_explode1>(name, b => b.destroy_prefab = effect, "explosion_barrel");
		var shot = barrel("shot");
		var near_barrel = barrel("near");
		near_barrel.transform.position = new Vector3(0, 0, 6);
		// Distances from the shot barrel at the origin: near barrel 6, near soldier 3, far soldier
		// 14, outside soldier 20 and the "Enemy" 3.
		var near = enemy("enemy_soldier", 0, 3, 0);
		var far = enemy("enemy_soldier", 0, -14, 0);
		var outside = enemy("enemy_soldier", 20, 0, 0);
		var other = enemy("Enemy", 0, 0, -3);

		shot.explode_barrel();
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "effect(Clone)"));
		Assert.False(near.is_dead);
		frames(1);
		Assert.True(near.is_dead && near.GetComponent<Rigidbody>().useGravity);
		// The far soldier drops from 100 to 50, the outside one is untouched and the "Enemy" takes
		// 1500, reaching -1400.
		Assert.Equal(new[] { 50f, 100f, -1400f }, new[] { far.health, outside.health, other.health });
		Assert.False(shot);
		Assert.True(near_barrel);
		Assert.True(sound.isPlaying);
		frames(1);
		// The near barrel goes off one frame later; the "Enemy", 9 away from it, loses 50 more,
		// reaching -1450.
		Assert.False(near_barrel);
		Assert.Equal(-1450f, other.health);
		Assert.NotEqual(0, camera.transform.position.magnitude);
		frames(60);
		// The shake's offsets are fully taken back, leaving the camera at the origin to three
		// decimals.
		Assert.Equal(0, camera.transform.position.magnitude, 3);
	}

	[Fact]
	public void the_loading_screen_spawns_a_bullet_a_second_and_a_bullet_collider_removes_it()
	{
		var bullet = new GameObject("bullet");
		var points = objects(2, true);
		points[1].transform.position = new Vector3(5, 0, 0);
		var spawner = make<loading_bullet_Anim>("loading", l => { l.bullets = new[] { bullet }; l.Spawning_points = points; });
		Func<GameObject[]> spawned = () => GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "bullet(Clone)").ToArray();
		frames(1);
		Assert.Single(spawned());
		Assert.Contains(spawned()[0].transform.position.x, new[] { 0f, 5f });
		// After 50 frames, 1.0 s, still one bullet; two more frames, 1.04 s, bring the second.
		frames(49, 0.02f);
		Assert.Single(spawned());
		frames(2, 0.02f);
		Assert.Equal(2, spawned().Length);

		var own = spawner.gameObject.AddComponent<Collider2D>();
		spawner.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("wall"), otherCollider = own });
		Assert.True(spawner);
		// Only a "bullet_Collider" tag destroys the spawner's object, which makes spawner convert
		// to false.
		spawner.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("edge") { tag = "bullet_Collider" }, otherCollider = own });
		Assert.False(spawner);
	}

	[Fact]
	public void untagged_level_objects_with_colliders_are_tagged_blocker()
	{
		var level = new GameObject("level") { tag = "environment" };
		level.AddComponent<BoxCollider>();
		var parts = objects(4, true);
		parts[0].AddComponent<MeshCollider>();
		parts[1].AddComponent<BoxCollider>();
		parts[1].tag = "Player";
		parts[3].AddComponent<MeshCollider>();
		parts[3].SetActive(false);
		foreach (var part in parts)
		{
			part.transform.SetParent(level.transform);
		}
		make<AutoBlockerTag>("blocker tags");
		frames(1);
		// The level keeps "environment", the untagged collider part becomes "blocker", the
		// "Player" tag is kept, the part with no collider stays "Untagged" and so does the
		// inactive one.
		Assert.Equal(new[] { "environment", "blocker", "Player", "Untagged", "Untagged" }, new[] { level, parts[0], parts[1], parts[2], parts[3] }.Select(g => g.tag));

		// With no object tagged "environment", a new AutoBlockerTag logs "Level Not Found" on its
		// first frame.
		level.tag = "Untagged";
		make<AutoBlockerTag>("blocker tags");
		Assert.Contains("Level Not Found", log(() => frames(1)));
	}

	[Fact]
	public void the_arrow_faces_the_player_at_start_and_every_60_frames()
	{
		var player = new GameObject("player") { tag = "Player" };
		player.transform.position = new Vector3(10, 0, 0);
		var arrow = make<Arrow_disable>("arrow");
		// The player lies along +x: yaw atan2(10, 0) / 2 is a quarter-pi, a quarter-turn about y,
		// so forward is (1, 0, 0).
		frames(1);
		Assert.Equal(1, arrow.transform.forward.x, 4);

		player.transform.position = new Vector3(0, -10, 0);
		// 59 frames in all leave the old aim; the 60th turns it toward the player below, forward
		// (0, -1, 0).
		frames(58);
		Assert.Equal(1, arrow.transform.forward.x, 4);
		frames(1);
		Assert.Equal(-1, arrow.transform.forward.y, 4);

		arrow.disable_arrow();
		Assert.False(arrow.gameObject.activeSelf);
	}
}
