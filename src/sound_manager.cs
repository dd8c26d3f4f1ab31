using UnityEngine;

/// <summary>
/// Plays the game's sounds: the button click (on the main camera) and the barrel explosion (on the
/// object tagged "interactive_sound").
/// </summary>
public class sound_manager : MonoBehaviour {

	public AudioSource click_sound;
	public AudioSource barrel_sound;

	void Click()
	{
		click_sound.Play();
	}

	void barrel_shot_sound()
	{
		barrel_sound.Play();
	}

}
