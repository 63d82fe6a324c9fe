/// <summary>
/// The kind of screen DetectDevice found; an ordinary screen until a dpi over 270 is seen.
/// </summary>
public enum DisplayType
{
    normal,
    retinaIPhone,
    retinaIpad
}
