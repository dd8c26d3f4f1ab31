using UnityEngine;

/// <summary>
/// An enemy's health, for soldiers ("enemy_soldier") and other enemies ("Enemy"): damage lowers it, and
/// the enemy dies when none is left.
/// </summary>
public class enemy_health : MonoBehaviour {

	public float health = 100;
	public bool is_dead;

	public void damage_is(float damage)
	{
		health -= damage;
		is_dead = health <= 0;
	}

	public void die_with_barrel_explosion()
	{
		damage_is(health);
	}

}
