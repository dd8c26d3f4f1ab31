/*
 * Shows this object only when a rewarded video can be played on a phone, plays the video on
 * request and, once it finishes, either hides itself or adds a fixed or random number of coins to
 * the saved total and opens a panel that shows them.
 */
using UnityEngine;
public class reward_video_interface : MonoBehaviour {

	public bool is_double_coins = false;
	public bool is_any_panel_to_enable = false;
	public bool random_coins_or_not = false;
	public int how_much_coins_to_give = 10;
	public int random_range_start = 0;
	public int random_range_end = 10;
	public GameObject panel_to_enable_for_reward;
	public UnityEngine.UI.Text coins_text;
	private void Start(){
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// Hides itself when no video is ready; on other platforms it keeps whatever state it
			// already has.
			if (Advertisements.Instance.IsRewardVideoAvailable ()) {
				this.gameObject.SetActive (true);
			} else {
				this.gameObject.SetActive (false);
			}
		}
	}

	private void  OnEnable(){
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Advertisements.Instance.IsRewardVideoAvailable ()) {
				this.gameObject.SetActive (true);
			} else {
				this.gameObject.SetActive (false);
			}
		}
	}

	public void double_coins_pressed()
	{
		Advertisements.Instance.ShowRewardedVideo(CompleteMethod);
	}

	/// <summary>
	/// Runs as the ad's callback and does nothing unless the video was watched to the end.
	/// </summary>
	void CompleteMethod(bool completed, string advertiser)
	{
		if (completed) {
			if(is_double_coins)
			{
				// In double-coins mode no coins are added here; hiding is the only effect.
				this.gameObject.SetActive(false);
				return;
			}
			if(is_any_panel_to_enable)
		{
				panel_to_enable_for_reward.SetActive(true);
				if(!random_coins_or_not)
				{
					coins_text.text = how_much_coins_to_give.ToString();
					// GetInt returns 0 when the key has never been saved, so the first reward
					// starts from 0.
					int total = PlayerPrefs.GetInt("total_coins");
					total += how_much_coins_to_give;
					PlayerPrefs.SetInt("total_coins",total);
				}
				else if(random_coins_or_not)
				{
					int total = PlayerPrefs.GetInt("total_coins");
					// The upper bound is excluded, so the defaults give 0 to 9 coins.
					int random_coins = Random.Range(random_range_start,random_range_end);
					coins_text.text = random_coins.ToString();
					total += random_coins;
					PlayerPrefs.SetInt("total_coins",total);
				}
			}
			
		} 
	}

	public void panel_close_button()
	{
		this.gameObject.SetActive(false);
		panel_to_enable_for_reward.SetActive(false);
	}
}
