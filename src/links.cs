/*
 * Chooses store links when the scene starts and stores them in static strings, so other scripts
 * can read them without a reference to this component. The plate_form value selects the android or
 * amazon set. When running on an iPhone player, the links are then replaced with iOS store links
 * built from the inspector IDs.
 */
using UnityEngine;

public class links : MonoBehaviour
{
    private string android_app_link = "https://play.google.com/store/apps/details?id=com.example.shooter";
    private string android_more_games = "https://play.google.com/store/apps/developer?id=Example+Studio";

    /// <summary>
    /// Any value other than android falls to the amazon branch.
    /// </summary>
    public game_for plate_form;

    public string ios_rate_app = "YOUR_IOS_APP_ID";
    public string ios_more_app = "YOUR_IOS_APP_ID";

    private string amazon_app_link = "amzn://apps/android?p=com.example.gunner";
    private string amazon_more_games = "amzn://apps/android?p=com.example.gunner&showAll=1";

    /// <summary>
    /// Stays empty until Awake runs on this component.
    /// </summary>
    static public string rate_us_link = "";
    static public string more_games_link = "";
    static public string more_games_link1 = "https://play.google.com/store/apps/developer?id=Example+Studio";
    static public string privacy_link = "https://sites.google.com/view/examplestudio/home";

    public enum game_for
    {
        android=0,amazon
    };

    void Awake()
    {
        if(plate_form==game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
            more_games_link1 = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }

        // Checked after the store choice so iOS always overrides it; for example, ios_rate_app
        // "123" yields a link ending in id123.
        if(Application.platform== RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }
    }
    /// <summary>
    /// Runs after Awake, so the values written here are the ones left in the statics for later
    /// readers.
    /// </summary>
    void Start()
    {
        if (plate_form == game_for.android)
        {
            rate_us_link = android_app_link;
            more_games_link = android_more_games;
        }
        else
        {
            rate_us_link = amazon_app_link;
            more_games_link = amazon_more_games;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rate_us_link = "itms-apps://itunes.apple.com/app/id" + ios_rate_app;
            more_games_link = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
            more_games_link1 = "itms-apps://itunes.apple.com/app/id" + ios_more_app;
        }
    }




}
