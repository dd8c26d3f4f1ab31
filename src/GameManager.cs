using UnityEngine;

public class GameManager : MonoBehaviour {

	// The weapon whose upgrade panel was opened last.
	public static int weapon_upgrade_no;

}
