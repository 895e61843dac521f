using UnityEngine;

public class ControlColor : MonoBehaviour {
	
	// Representa el color en el que se debe mostrar.
	// Tanto los objetos coloreados como la partícula 
	// Deben cambiar el color mostrado 
	
	public static Color black = new Color(0,0,0);
	public static Color red = new Color(1,0,0);
	public static Color green = new Color(0,1,0);
	public static Color blue = new Color(0,0,1);
	
	/// <summary>
	/// Maps a WaveColor to its display colour; any unlisted value falls back to black.
	/// </summary>
	public static Color GetColor(WaveColor c)	{
		switch(c)	{
		case WaveColor.black:
			return black;
		case WaveColor.red:
			return red;
		case WaveColor.green:
			return green;
		case WaveColor.blue:
			return blue;
		default:
			return black;
		}
	}
}
