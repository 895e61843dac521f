/*
 * When the Player enters, spawns fireworks at the first child's position, stops player input, and
 * destroys the chronometer object so that colour detection ends.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class Meta : MonoBehaviour {

    public Transform fireworksPrefab;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            GanarJuego();
        }
    }

    void GanarJuego()
    {
        Transform fireworks = Instantiate(fireworksPrefab);
        fireworks.position = transform.GetChild(0).position;
        Nivel.current.protagonista.GetComponent<Platformer2DUserControl>().StopInput();
        Destroy(Cromometro.current.gameObject);
    }
}
