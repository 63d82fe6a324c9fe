/// <summary>
/// The way a camera button turns the camera target.
/// </summary>
public enum Directions
{
    izquierda,
    derecha
}
