/*
 * Rotates about z by velocidad degrees every frame.
 */
using UnityEngine;

public class VueltaAlMundo : MonoBehaviour {

    public float velocidad;

    void Update()
    {
        transform.Rotate(0, 0, velocidad);
    }
}
