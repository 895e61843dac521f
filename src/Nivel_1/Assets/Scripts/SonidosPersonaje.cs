/*
 * Plays the landing clip or a random footstep clip at the character's position through the level's
 * audio spawner.
 */
using UnityEngine;

public class SonidosPersonaje : MonoBehaviour {

    public AudioClip[] pasos;
    public AudioClip aterrizar;

    public void Aterrizar()
    {
        Nivel.PlayAudio(aterrizar, transform.position);
    }

    public void Paso()
    {
        Nivel.PlayAudio(pasos[Random.Range(0, pasos.Length)], transform.position);
    }
}
