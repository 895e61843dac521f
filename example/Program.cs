// Stands in for Unity's player: builds the level and runs frames with the arguments' input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// Static fields outlive scene reloads, because a reload only clears Engine.objects and reruns
/// Build, so grounded, frames and the prefabs carry over between loads and Run calls.
/// </summary>
public static class Program
{
    /// <summary>
    /// Starts true because the player begins resting on the ground: its first downward step is
    /// blocked, v.y comes out 0, and a false start would fire Aterrizar on frame one.
    /// </summary>
    static bool grounded = true;
    /// <summary>
    /// Counts only frames spent walking on the ground; the &amp;&amp; chain skips the increment
    /// otherwise.
    /// </summary>
    static int frames;
    static AudioSource audio;
    static Transform particulas, nivel;

    public static void Main(string[] args)
    {
        // Arguments after the first two must look like name=value, since a[1] is read. "Jump=1"
        // makes GetButton("Jump") true because any nonzero axis counts as pressed.
        foreach (string[] a in args.Skip(2).Select(a => a.Split('='))) Input.axes[a[0]] = float.Parse(a[1]);
        Load();
        Run(float.Parse(args[0]), float.Parse(args[1]));
        Transform p = Nivel.current.protagonista;
        Console.WriteLine("colour {0}, player at {1} facing {2}, checkpoint {3}, wave meter {4}", Cromometro.current.currentColor, p.position,
            p.localScale.x > 0 ? "right" : "left", Checkpoint.lastCheckpointIndex, Engine.objects.Contains(Cromometro.current.gameObject) ? "on" : "gone");
    }

    public static void Load()
    {
        // Must be made before LoadScene, whose clear is what drops these objects from the frame
        // loop; made after, they would get Awake and Update. The references stay usable for
        // Instantiate.
        audio = Make<AudioSource>("audio", 0, 0, null); // prefabs: the load leaves them out of the scene
        audio.gameObject.AddComponent<AutodestruirAudio>();
        particulas = Make<ParticleSystem>("particulas", 0, 0, null).transform;
        // LoadScene clears the objects and calls Build; a restart reloads by this name, so
        // everything is rebuilt and nivel is reassigned.
        SceneManager.scenes["Nivel_1"] = Build;
        SceneManager.LoadScene("Nivel_1");
    }

    public static void Run(float hz, float seconds)
    {
        // The frame count is seconds over the fixed 0.02 s step, rounded: 3 s gives 150 frames,
        // 0.02 s gives one.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            // Mouse x swings from 200 to 600 around 400 at hz cycles per second; hz 0 holds it at
            // 400. Time.time is read before Frame advances it and is never reset, so the phase
            // runs on across calls.
            Input.mousePosition = new Vector3(400 + 200 * Mathf.Sin(2 * (float)Math.PI * hz * Time.time), 0, 0);
            Engine.Frame();
            // Animation events: Paso while running, Aterrizar on landing.
            GameObject player = Nivel.current.protagonista.gameObject;
            Vector2 v = player.GetComponent<Rigidbody2D>().velocity;
            // v.y is 0 when the vertical step was blocked; the first such frame after a nonzero
            // one counts as a landing.
            if (v.y == 0 && !grounded) player.SendMessage("Aterrizar");
            else if (v.y == 0 && v.x != 0 && ++frames % 20 == 0) player.SendMessage("Paso");
            grounded = v.y == 0;
        }
    }

    static void Build()
    {
        Make<Camera>("camara", 8, 2, null);
        nivel = Make<Nivel>("nivel", 0, 0, null).transform;
        nivel.GetComponent<Nivel>().audioSourcePrefab = audio;
        // The ground's top sits at y 0 and it spans x −10 to 30, so the 1-high player at y 0.5
        // rests on it.
        Make<BoxCollider2D>("suelo", 10, -0.5f, nivel).size = new Vector2(40, 1);

        GameObject player = Box<Rigidbody2D>("player", 0, 0.5f, 1, 1, false).gameObject;
        nivel.GetComponent<Nivel>().protagonista = player.transform;
        player.tag = "Player";
        player.AddComponent<PlatformerCharacter2D>();
        player.AddComponent<Platformer2DUserControl>();
        SonidosPersonaje sonidos = player.AddComponent<SonidosPersonaje>();
        sonidos.pasos = new[] { Clip("paso1"), Clip("paso2") };
        sonidos.aterrizar = Clip("aterrizar");
        Make<ParticleSystem>("particles", 0, 0.5f, player.transform);

        for (int i = 0; i < 2; i++)
        {
            // Checkpoints sit at x 3 and 9; Box puts a child sprite one unit above each, e.g. at
            // (9, 1.5).
            Checkpoint c = Box<Checkpoint>("checkpoint " + i, 3 + 6 * i, 0.5f, 1, 1, true);
            c.gameObject.AddComponent<Animator>();
            c.audioClip = Clip("checkpoint");
            c.direccion = (Direccion)i;
            c.particlesPrefab = particulas;
        }
        Box<ObjetoColor>("plataforma azul", 6, 2.5f, 3, 0.5f, false).color = WaveColor.blue;
        ObjetoColor muro = Box<ObjetoColor>("muro rojo", 12, 5, 1, 10, false);
        muro.color = WaveColor.red;
        muro.positivo = false;
        Box<Meta>("meta", 16, 0.5f, 1, 1, true).fireworksPrefab = particulas;

        Cromometro cromometro = Make<Cromometro>("cromometro", 0, 0, null);
        cromometro.minR = 1; // red from 0.5 Hz
        cromometro.minAmplitude = 50;
        cromometro.black = Make<RawImage>("negro", 0, 0, cromometro.transform);
        cromometro.red = Make<RawImage>("rojo", 1, 0, cromometro.transform);
        cromometro.green = Make<RawImage>("verde", 2, 0, cromometro.transform);
        cromometro.blue = Make<RawImage>("azul", 3, 0, cromometro.transform);
        cromometro.audioRed = Clip("red");
        cromometro.audioGreen = Clip("green");
        cromometro.audioBlue = Clip("blue");

        CorrimientoCiclico nube = Make<CorrimientoCiclico>("nube", 8, 6, null);
        nube.amplitud = 2;
        nube.velocidad = 0.05f;
        Make<VueltaAlMundo>("mundo", 8, -20, null).velocidad = 1;
    }

    static T Box<T>(string name, float x, float y, float w, float h, bool trigger) where T : Component, new()
    {
        T t = Make<T>(name, x, y, nivel);
        Collider2D box = t.gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        t.gameObject.AddComponent<SpriteRenderer>();
        // Only triggers gain this extra child sprite; solid boxes do not.
        if (trigger) Make<SpriteRenderer>("hijo", x, y + 1, t.transform);
        return t;
    }

    static T Make<T>(string name, float x, float y, Transform parent) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        // The parent is set before the position because the position setter subtracts the parent's
        // position, so x and y stay world coordinates.
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name, length = 0.5f };
    }
}
