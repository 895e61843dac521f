/*
 * Reads the mouse's horizontal back-and-forth motion as a wave, treating each reversal of
 * direction as a peak or trough. Each reversal gives the period since the previous one and the
 * peak-to-trough amplitude. The frequency then picks one of four colour bands, each threshold
 * twice the one before. A change of colour notifies the level, plays that colour's clip, and dims
 * the three HUD images that are not current. The single instance is exposed through current for
 * the other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cromometro : MonoBehaviour {

    public static Cromometro current;

    //Las frecuencias posibles son
    //0 - minR <=> Black
    //minR - minG <=> Red
    //minG - minB <=> Green
    //minB - minB+delta <=> Blue

    public float minR;
    public float minG;
    public float minB;
    public float maxB;

    public WaveColor currentColor_;
    public Color genericBlack = new Color(0, 0, 0);
    public Color genericRed = new Color(1, 0, 0);
    public Color genericGreen = new Color(0, 1, 0);
    public Color genericBlue = new Color(0, 0, 1);

    public float prevX = 0;
    public float prevMaxX = 0;
    public float prevMinX = 0;
    public float prevT = 0;
    public bool goingUp = false;

    public float frequency = 0;
    public float amplitude = 0;
    public float period;
    public float minAmplitude;

    public RawImage black;
    public RawImage red;
    public RawImage green;
    public RawImage blue;

    public AudioClip audioBlack;
    public AudioClip audioRed;
    public AudioClip audioGreen;
    public AudioClip audioBlue;


    void Awake()
    {
        current = this;
        // Only minR is set in the inspector and the bands double from it: with minR 1, red covers
        // 1 to 2, green 2 to 4, and blue 4 and up.
        minG = minR * 2;
        minB = minG * 2;
        maxB = minB * 2;
        UpdateColors();
    }

    void UpdateColors()
    {
        ColorEnabled(red, currentColor == WaveColor.red);
        ColorEnabled(green, currentColor == WaveColor.green);
        ColorEnabled(blue, currentColor == WaveColor.blue);
        ColorEnabled(black, currentColor == WaveColor.black);
    }

    void ColorEnabled(RawImage img, bool val)
    {
        // Keeps the image's RGB and sets only its alpha: 1 for the current colour and 0.3
        // otherwise.
        img.color = new Color(img.color.r, img.color.g, img.color.b, val ? 1f : 0.3f);
    }

    void Update()
    {
        // The period keeps growing with the time since the last reversal, so if the mouse stops,
        // the frequency sinks and the colour drops to black; for example, 2 s idle gives 0.5.
        period = Mathf.Max(Time.time - prevT, period);
        frequency = 1 / period;

        //Comprobar si hay un nuevo máximos o mínimo y, en consecuencia, cambiar el periodo...
        if (goingUp)
        {
            if (Input.mousePosition.x < prevX)
            {
                //Se ha detectado un máximo en prevX -- se calcula amplitud
                period = Time.time - prevT;
                prevMaxX = prevX;
                prevT = Time.time;
                amplitude = prevMaxX - prevMinX;
                goingUp = false;
            }
        }
        else
        {
            if (Input.mousePosition.x > prevX)
            {
                //Se ha detectado un mínimo en prevX -- se calcula amplitud	
                period = Time.time - prevT;
                prevMinX = prevX;
                prevT = Time.time;
                amplitude = prevMaxX - prevMinX;
                goingUp = true;
            }
        }

        WaveColor prev = currentColor;

        // Swings narrower than minAmplitude pixels count as black whatever the frequency.
        if(amplitude >= minAmplitude)
        {
            currentColor =
                frequency < minR ? WaveColor.black :
                frequency < minG ? WaveColor.red :
                frequency < minB ? WaveColor.green :
                WaveColor.blue;        
        }
        else
        {
            currentColor = WaveColor.black;
        }
            
        // A sound plays only on entering a non-black colour, and the getter returns the new
        // colour's clip.
        if(prev != currentColor && currentColor != WaveColor.black)
        {
            Nivel.PlayAudio(audioFrecuencia);
        }

        UpdateColors();

        // Stored last so that the next frame compares against this frame's mouse x.
        prevX = Input.mousePosition.x;
    }

    public WaveColor currentColor
    {
        get
        {
            return currentColor_;
        }
        set
        {
            // The level is told only on a real change, so repeated sets of the same colour do
            // nothing.
            if (value != currentColor_)
            {
                currentColor_ = value;
                Nivel.current.ActualizarColor();
            }
        }
    }

    AudioClip audioFrecuencia
    {
        get
        {
            switch(currentColor)
            {
                case WaveColor.black:
                    return null;
                case WaveColor.red:
                    return audioRed;
                case WaveColor.green:
                    return audioGreen;
                case WaveColor.blue:
                    return audioBlue;
                default:
                    return null;
            }
        }
    }
}
