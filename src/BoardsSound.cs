/*
 * Plays the assigned clip on this object's AudioSource whenever a collider on layer 8 enters its
 * trigger.
 */
using UnityEngine;

public class BoardsSound: MonoBehaviour {

    public AudioClip beat;

    void OnTriggerEnter(Collider c)
    {
        if (c.GetComponent<Collider>().gameObject.layer == 8)
        {
            GetComponent<AudioSource>().clip = beat;
            GetComponent<AudioSource>().Play();
        }
    }
}
