/*
 * Oscillates the object sideways around its start position along a sine, adding velocidad to the
 * phase every frame.
 */
using UnityEngine;

public class CorrimientoCiclico : MonoBehaviour {

    public float fase;
    public float amplitud;
    public float velocidad;
    Vector3 inicio;

    void Start()
    {
        inicio = transform.position;
    }

    void Update()
    {
        fase += velocidad;
        transform.position = inicio + amplitud * new Vector3(Mathf.Sin(fase), 0, 0);
    }
}
