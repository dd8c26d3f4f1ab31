/*
 * Blows up a barrel once, then waits a frame before hitting tagged objects by distance. Nearby
 * soldiers die, and farther ones take damage. Nearby barrels are set off in a chain, and enemies
 * take damage. It then shakes the camera, plays a sound and destroys the barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class on_barrel_explode1 : MonoBehaviour
{
    public GameObject destroy_prefab;


    /// <summary>
    /// Radii in world units. A target nearer than min gets the lethal effect, one from min up to
    /// max takes 50 damage, and anything farther is unaffected.
    /// </summary>
    float max_explode_distance = 15;
    float min_explode_distance = 7;

    /// <summary>
    /// Set on the first explode_barrel call and never cleared, so any later call returns at once.
    /// This includes calls from neighbouring barrels in a chain.
    /// </summary>
    bool in_process;
    void Start()
    {

    }



    public void explode_barrel()
    {

        if (!in_process) {
            in_process = true;
        } else {
            return;
        }

        Instantiate(destroy_prefab, transform.position, transform.rotation);


        StartCoroutine(check_and_strike());
    }


    IEnumerator check_and_strike()
    {
        yield return null;
        GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");

        foreach (GameObject g in soldiers) {
            if (g != null) {
                float calc_distance = Vector3.Distance(g.transform.position, gameObject.transform.position);
                // Example: a soldier 5 units away gets gravity and dies. At 10 units it takes 50
                // damage and is asked to start shooting. At 15 or more, nothing happens.
                if (calc_distance < min_explode_distance) {
                    g.GetComponent<Rigidbody>().useGravity = true;
                    g.SendMessage("die_with_barrel_explosion");
                } else if (calc_distance < max_explode_distance) {
                    g.SendMessage("damage_is", 50f);
                    g.SendMessage("start_shooting",SendMessageOptions.DontRequireReceiver);

                }
            }
        }


        GameObject[] barrels = GameObject.FindGameObjectsWithTag("explosion_barrel");

        foreach (GameObject g in barrels) {
            if (g != null && Vector3.Distance(g.transform.position, gameObject.transform.position) < min_explode_distance) {
                // Neighbouring barrels that explode may call back into this one, but its
                // in_process flag stops it exploding twice.
                g.SendMessage("explode_barrel");
            }
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject g in enemies) {
            if (g != null) {
                float calc_distance = Vector3.Distance(g.transform.position, gameObject.transform.position);
                if (calc_distance < min_explode_distance) {
                    // Enemies inside the min radius take 1500 damage instead of a death message.
                    g.SendMessage("damage_is", 1500);
                } else if (calc_distance < max_explode_distance) {
                    g.SendMessage("damage_is", 50);
                }
            }
        }

        EZCameraShake.CameraShaker.Instance.ShakeOnce(4, 4, .1f, 1);

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
       {
            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
        }
        // Runs only after every target, the camera shake and the sound have been handled.
        Destroy(gameObject);
    }



}
