/*
 * Picks one of three remote pages for the chosen account and downloads its text into
 * links.more_games_link1. Start and every later scene load map account_name_is to a URL prefix in
 * account_string, then call fetch_new_url. That method adds a random page number and starts a
 * request only on Android, so on other platforms nothing is fetched and serverUrl stays empty. The
 * request runs as the coroutine WaitForRequest, which the code stops by name before each new fetch
 * and when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class remote_more_games_global : MonoBehaviour {

	/// <summary>
	/// Each value has a matching branch in both Start and OnLevelWasLoaded, and the folder and file
	/// stem in its prefix are spelled exactly like the value.
	/// </summary>
	public enum account_is {aag, acg,ags,cbg,ffds,fsg,gbg,ms,tg,ufg, ifg, efg,psg, rshs, bfgp, cngd, mag, egw, asag, csg, ld, DalviZa};
	public account_is account_name_is;
	/// <summary>
	/// Full address of the page to request: account_string plus a number from 1 to 3 and ".html";
	/// set only in fetch_new_url.
	/// </summary>
	private string serverUrl = "";
	/// <summary>
	/// URL prefix for the chosen account; it stays empty until Start or OnLevelWasLoaded runs.
	/// </summary>
	private string account_string = "";
	/// <summary>
	/// Exactly one branch matches, since each test checks a different value, so the order of the
	/// tests does not matter.
	/// </summary>
	void Start () {
		if(account_name_is == account_is.aag)
		{
			account_string = "https://ads-manager.example/aag/aag_";
		}
		if(account_name_is == account_is.acg)
		{
			account_string = "https://ads-manager.example/acg/acg_";
		}
		if(account_name_is == account_is.ags)
		{
			account_string = "https://ads-manager.example/ags/ags_";
		}
		if(account_name_is == account_is.cbg)
		{
			account_string = "https://ads-manager.example/cbg/cbg_";
		}
		if(account_name_is == account_is.ffds)
		{
			account_string = "https://ads-manager.example/ffds/ffds_";
		}
		if(account_name_is == account_is.fsg)
		{
			account_string = "https://ads-manager.example/fsg/fsg_";
		}
		if(account_name_is == account_is.gbg)
		{
			account_string = "https://ads-manager.example/gbg/gbg_";
		}
		if(account_name_is == account_is.ms)
		{
			account_string = "https://ads-manager.example/ms/ms_";
		}
		if(account_name_is == account_is.tg)
		{
			account_string = "https://ads-manager.example/tg/tg_";
		}
		if(account_name_is == account_is.ufg)
		{
			account_string = "https://ads-manager.example/ufg/ufg_";
		}
		if(account_name_is == account_is.psg)
		{
			account_string = "https://ads-manager.example/psg/psg_";
		}
		if(account_name_is == account_is.ifg)
		{
			account_string = "https://ads-manager.example/ifg/ifg_";
		}
		if(account_name_is == account_is.efg)
		{
			account_string = "https://ads-manager.example/efg/efg_";
		}
		if(account_name_is == account_is.rshs)
		{
			account_string = "https://ads-manager.example/rshs/rshs_";
		}
		if(account_name_is == account_is.bfgp)
		{
			account_string = "https://ads-manager.example/bfgp/bfgp_";
		}
		if(account_name_is == account_is.cngd)
		{
			account_string = "https://ads-manager.example/cngd/cngd_";
		}
		if(account_name_is == account_is.mag)
		{
			account_string = "https://ads-manager.example/mag/mag_";
		}
		if(account_name_is == account_is.egw)
		{
			account_string = "https://ads-manager.example/egw/egw_";
		}
		if(account_name_is == account_is.asag)
		{
			account_string = "https://ads-manager.example/asag/asag_";
		}
		if(account_name_is == account_is.csg)
		{
			account_string = "https://ads-manager.example/csg/csg_";
		}
		if(account_name_is == account_is.ld)
		{
			account_string = "https://ads-manager.example/ld/ld_";
		}
		if(account_name_is == account_is.DalviZa)
		{
			account_string = "https://ads-manager.example/DalviZa/DalviZa_";
		}

		fetch_new_url();
	}

	/// <summary>
	/// Builds the same prefix as Start, because account_name_is is not changed here, then fetches
	/// again so each scene load can pick a different random page.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		if(account_name_is == account_is.asag)
		{
			account_string = "https://ads-manager.example/asag/asag_";
		}
		if(account_name_is == account_is.csg)
		{
			account_string = "https://ads-manager.example/csg/csg_";
		}
		if(account_name_is == account_is.ld)
		{
			account_string = "https://ads-manager.example/ld/ld_";
		}
		if(account_name_is == account_is.egw)
		{
			account_string = "https://ads-manager.example/egw/egw_";
		}
		
		if(account_name_is == account_is.aag)
		{
			account_string = "https://ads-manager.example/aag/aag_";
		}
		if(account_name_is == account_is.acg)
		{
			account_string = "https://ads-manager.example/acg/acg_";
		}
		if(account_name_is == account_is.ags)
		{
			account_string = "https://ads-manager.example/ags/ags_";
		}
		if(account_name_is == account_is.cbg)
		{
			account_string = "https://ads-manager.example/cbg/cbg_";
		}
		if(account_name_is == account_is.ffds)
		{
			account_string = "https://ads-manager.example/ffds/ffds_";
		}

		if(account_name_is == account_is.rshs)
		{
			account_string = "https://ads-manager.example/rshs/rshs_";
		}
		if(account_name_is == account_is.fsg)
		{
			account_string = "https://ads-manager.example/fsg/fsg_";
		}
		if(account_name_is == account_is.gbg)
		{
			account_string = "https://ads-manager.example/gbg/gbg_";
		}
		if(account_name_is == account_is.ms)
		{
			account_string = "https://ads-manager.example/ms/ms_";
		}
		if(account_name_is == account_is.tg)
		{
			account_string = "https://ads-manager.example/tg/tg_";
		}
		if(account_name_is == account_is.ufg)
		{
			account_string = "https://ads-manager.example/ufg/ufg_";
		}
		if(account_name_is == account_is.psg)
		{
			account_string = "https://ads-manager.example/psg/psg_";
		}

		if(account_name_is == account_is.ifg)
		{
			account_string = "https://ads-manager.example/ifg/ifg_";
		}
		if(account_name_is == account_is.efg)
		{
			account_string = "https://ads-manager.example/efg/efg_";
		}
		if(account_name_is == account_is.bfgp)
		{
			account_string = "https://ads-manager.example/bfgp/bfgp_";
		}
		if(account_name_is == account_is.mag)
		{
			account_string = "https://ads-manager.example/mag/mag_";
		}
		if(account_name_is == account_is.cngd)
		{
			account_string = "https://ads-manager.example/cngd/cngd_";
		}

		if(account_name_is == account_is.DalviZa)
		{
			account_string = "https://ads-manager.example/DalviZa/DalviZa_";
		}
		
		fetch_new_url();
	}

	void Update () {

	}

	/// <summary>
	/// Sends a request to the current serverUrl and hands it to the coroutine. The coroutine is
	/// started by its name string, which is what lets the StopCoroutine calls stop it by name.
	/// </summary>
	void MoreApps()
	{
		WWW www = new WWW(serverUrl);
		StartCoroutine("WaitForRequest", www);
	}

	/// <summary>
	/// Waits until the download finishes; a failed request leaves the earlier link untouched.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// check for errors
		if (www.error == null) {
			// Stores the raw response text as the link; its content is not checked or parsed here.
			links.more_games_link1 = www.text;
		}
	}

	void fetch_new_url()
	{
			// Only Android builds make a request.
			if (Application.platform == RuntimePlatform.Android) {
				// The integer form of Random.Range excludes its upper bound, so the page number is
				// 1, 2 or 3; for asag with 2, serverUrl becomes the asag prefix followed by
				// "2.html".
				int random = UnityEngine.Random.Range (1, 4);
				serverUrl = account_string + random.ToString () + ".html";
				// Stops a request still pending from an earlier fetch so its answer cannot
				// overwrite the newer one.
				StopCoroutine ("WaitForRequest");
				MoreApps ();
			}
	}
	/// <summary>
	/// Stops the pending request so it does not try to write a result after this object is gone.
	/// </summary>
	void OnDestroy(){
		StopCoroutine ("WaitForRequest");
	}
}
