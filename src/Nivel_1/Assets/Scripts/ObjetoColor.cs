using UnityEngine;
using System.Collections;
using UnityStandardAssets._2D;

public class ObjetoColor : MonoBehaviour {
	
	//Atributo de este objeto; color que lo representa
	public WaveColor color;
    public Color colorC;
	//Representación de su color que se cambiará mediante el componente
	SpriteRenderer sr;
    public bool positivo = true;
    public float alfaInactivo = 0.3f;
    private BoxCollider2D coll;
	
	void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
        coll = GetComponent<BoxCollider2D>();
        colorC = ControlColor.GetColor(color);
        if(!positivo)
        {
            // Negative objects use the inverted colour; for example, red (1,0,0) becomes (0,1,1).
            colorC = new Color(1 - colorC.r, 1 - colorC.g, 1 - colorC.b);
        }
    }
	
	public void ActualizarColor () {
		// Evaluates as (current == color) == positivo: positive objects are active on a match, and
		// negative ones on a mismatch.
		activo = Cromometro.current.currentColor == color == positivo;
	}

    public bool activo
    {
        set
        {
            sr.color = new Color(colorC.r, colorC.g, colorC.b, value ? 1f : alfaInactivo);
            bool before = coll.enabled;
            coll.enabled = value;
            // Only a collider that has just switched on is checked against the player.
            if(value && !before)
            {
                StartCoroutine(EsperarYRevisar());
            }
        }
    }

    IEnumerator EsperarYRevisar()
    {
        yield return null; //Espera un frame antes de revisar, por si acaso ya estamos moviendonos...
        Nivel.current.protagonista.GetComponent<PlatformerCharacter2D>().CheckSuddenCollision(coll);
    }
}
