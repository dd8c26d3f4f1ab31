/*
 * Spawns a random bullet prefab at a random spawn point about once a second, starting in Start. It
 * destroys the object owning this side's collider when it collides with something tagged
 * bullet_Collider.
 */
using UnityEngine;
using System.Collections;

public class loading_bullet_Anim : MonoBehaviour
{

    public GameObject[] bullets;
    public GameObject[] Spawning_points;


    // Use this for initialization
    void Start () 
	{

        StartCoroutine(Spawn_Bullets());
        
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    IEnumerator Spawn_Bullets()
    {
        Instantiate(bullets[(Random.Range(0, bullets.Length))],Spawning_points[Random.Range(0,Spawning_points.Length)].transform.position, Quaternion.identity);

        Debug.Log("herer" +(bullets[(Random.Range(0, bullets.Length))]).name+"sdasgh"+ (Spawning_points[Random.Range(0, Spawning_points.Length)]).name);
        yield return new WaitForSeconds(1);
        // Each run waits a second and then starts a fresh coroutine instead of looping, so
        // spawning repeats for as long as this behaviour can run coroutines.
        StartCoroutine(Spawn_Bullets());

    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag== "bullet_Collider")
        {
            Destroy(collision.otherCollider.gameObject);
               
        }
    }

}
