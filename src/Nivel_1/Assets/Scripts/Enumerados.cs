/// <summary>
/// Frequency colour bands and checkpoint facing directions used across the level.
/// </summary>
public enum WaveColor
{
    black,
    red,
    green,
    blue
}

public enum Direccion
{
    derecha,
    izquierda
}
