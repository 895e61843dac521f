/*
 * Holds the level's shared state in a static current instance. It gathers every child ObjetoColor
 * and Checkpoint on Awake and restores checkpoint progress on Start. It passes colour changes on
 * to the player's particles and to each coloured object. It also spawns a fresh AudioSource for
 * each sound.
 */
using UnityEngine;

public class Nivel : MonoBehaviour {

    public static Nivel current;
    ObjetoColor[] objetosColor;
    public Checkpoint[] checkpoints;
    public Transform protagonista;
    public AudioSource audioSourcePrefab;

    void Awake()
    {
        current = this;
        objetosColor = GetComponentsInChildren<ObjetoColor>();
        checkpoints = GetComponentsInChildren<Checkpoint>();
    }

    void Start()
    {
        for (int i = 0; i < checkpoints.Length; i++)
        {
            // Checkpoints are ordered as GetComponentsInChildren returns them, and every one up to
            // the saved index shows as reached.
            checkpoints[i].entered = i <= Checkpoint.lastCheckpointIndex;
        }

        if (Checkpoint.last != null)
        {
            protagonista.position = Checkpoint.last.transform.position;
            if (Checkpoint.last.direccion == Direccion.izquierda)
            {
                protagonista.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().Move(-0.1f, false, false);
            }
        }
        ActualizarColor();
    }

    public void ActualizarColor()
    {
        ParticleSystem particulas = protagonista.GetComponentInChildren<ParticleSystem>();
        // Particles emit only while a non-black colour is active, tinted to that colour.
        particulas.enableEmission = Cromometro.current.currentColor != WaveColor.black;
        if (particulas.emission.enabled)
        {
            particulas.startColor = ControlColor.GetColor(Cromometro.current.currentColor);
        }
        foreach (ObjetoColor o in objetosColor)
        {
            o.ActualizarColor();
        }
    }

    public void ContactoConCheckpoint(Checkpoint c)
    {
        PlayAudio(c.audioClip, c.transform.position);

        for (int i = 0; i < checkpoints.Length; i++)
        {
            if (checkpoints[i] == c)
            {
                // Max keeps progress from moving back when an earlier checkpoint is touched.
                Checkpoint.lastCheckpointIndex = Mathf.Max(i, Checkpoint.lastCheckpointIndex);
                break;
            }
        }
    }

    public static void PlayAudio(AudioClip clip)
    {
        // Without a position, the sound is placed at the main camera.
        PlayAudio(clip, Camera.main.transform.position);
    }

    public static void PlayAudio(AudioClip clip, Vector3 pos)
    {
        AudioSource a = Instantiate(current.audioSourcePrefab);
        a.clip = clip;
        a.transform.position = pos;
        a.Play();
    }
}
