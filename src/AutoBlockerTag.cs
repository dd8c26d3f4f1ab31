/*
 * At scene start, finds the object tagged environment and retags as blocker each untagged object
 * under it that has a MeshCollider or BoxCollider. If no object has that tag, it only logs a
 * message.
 */
using UnityEngine;

public class AutoBlockerTag : MonoBehaviour
{
    void Start()
    {
        GameObject level = GameObject.FindGameObjectWithTag("environment");
        if (level != null)
        {
            // GetComponentsInChildren includes the environment object's own Transform, so the root
            // can be retagged too.
            Transform[] obj = level.GetComponentsInChildren<Transform>();

            foreach (Transform attached in obj)
            {
                GameObject o = attached.gameObject;
                if (o.GetComponent<MeshCollider>() != null && o.tag == "Untagged")
                {
                    o.tag = "blocker";
                }

                if (o.GetComponent<BoxCollider>() != null && o.tag == "Untagged")
                {
                    o.tag = "blocker";
                }
            }
        }
        else
        {
            Debug.Log("Level Not Found");
        }
    }


    void Update()
    {

    }
}
