/*
 * Marks a checkpoint as reached the first time a Player-tagged collider enters it, hands it to the
 * level, and keeps progress in a static index that outlives the scene object.
 */
using UnityEngine;
using System.Linq;

public class Checkpoint : MonoBehaviour {

    public AudioClip audioClip;
    bool entered_;
    /// <summary>
    /// -1 means no checkpoint has been reached; Nivel raises it to the highest checkpoint index
    /// touched.
    /// </summary>
    public static int lastCheckpointIndex = -1;
    public Direccion direccion;
    public Transform particlesPrefab;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (!entered && coll.tag == "Player")
        {
            Nivel.current.ContactoConCheckpoint(this);
            entered = true;
        }
    }

    public static Checkpoint last
    {
        get
        {
            return lastCheckpointIndex > -1 ? Nivel.current.checkpoints[lastCheckpointIndex] : null;
        }
    }

    public bool entered
    {
        get
        {
            return entered_;
        }
        set
        {
            entered_ = value;
            // Reached checkpoints are tinted grey at 0.7 and unreached ones dark at 0.1; the
            // particles attach to the last Transform in the hierarchy.
            float v = value ? 0.7f : 0.1f;
            GetComponent<SpriteRenderer>().color = new Color(v, v, v);
            if(value)
            {
                GetComponent<Animator>().SetTrigger("reach");
                Transform p = Instantiate(particlesPrefab);
                p.parent = GetComponentsInChildren<Transform>().Last();
                p.localPosition = new Vector3();
                Debug.Log (p.position);
            }
        }
    }
}
