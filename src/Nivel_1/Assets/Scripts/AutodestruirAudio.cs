/*
 * Waits for the attached AudioSource clip's length after starting, then destroys its own
 * GameObject.
 */
using UnityEngine;
using System.Collections;

public class AutodestruirAudio : MonoBehaviour {

    void Start()
    {
        StartCoroutine(Autodestruir());
    }

    IEnumerator Autodestruir()
    {
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Destroy(gameObject);
    }
}
