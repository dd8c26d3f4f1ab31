using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty scene, its own PlayerPrefs file, the desktop platform and a ready ad video.
/// </summary>
public abstract class scene
{
	protected scene()
	{
		Host.clear();
		Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.GetTempFileName());
		Environment.SetEnvironmentVariable("PROMOTION_SERVER", new Uri(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/promotion_server"))).AbsoluteUri);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Advertisements.Instance.video_ready = Advertisements.Instance.watched_to_end = true;
	}

	/// <summary>Adds a component to a new object and sets its fields before it wakes, as a scene does.</summary>
	protected static T make<T>(string name, Action<T> set = null, string tag = "Untagged", bool active = true) where T : Component, new()
	{
		var g = new GameObject(name) { tag = tag };
		g.SetActive(false);
		var c = g.AddComponent<T>();
		set?.Invoke(c);
		g.SetActive(active);
		return c;
	}

	protected static GameObject[] objects(int count, bool active = false)
	{
		var made = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			made[i] = new GameObject("object " + i);
			made[i].SetActive(active);
		}
		return made;
	}

	protected static Text text(string value = "") => make<Text>("text", t => t.text = value);

	protected static void frames(int count, float delta_time = 0.02f)
	{
		for (int i = 0; i < count; i++)
		{
			Host.run_frame(delta_time);
		}
	}

	protected static string log(Action act)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
