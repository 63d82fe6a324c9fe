/*
 * Draws a steering wheel texture rotated to follow a SteeringWheelGUI's angle, placed at a screen
 * anchor plus an offset. It exposes the negated angle that CamionManejo reads to steer. Start
 * scales the wheel for dense displays, then UpdateSettings computes the rect and pivot that OnGUI
 * draws with.
 */
using UnityEngine;
[System.Serializable]
public class RotableGui : MonoBehaviour
{
    [ExecuteInEditMode]
    public SteeringWheelGUI steeringWheelScript;
    public Texture2D texture;
    public Color color;
    public float angle;
    public Vector2 size;
    public AlignmentScreenpoint ScreenpointToAlign;
    public Vector2 relativePosition;
    private Vector2 pos;
    private Rect rect;
    private Vector2 pivot;
    public string trabado;
    public RotableGui()
    {
        this.color = Color.white;
        this.size = new Vector2(128, 128);
        this.ScreenpointToAlign = AlignmentScreenpoint.TopLeft;
        this.relativePosition = new Vector2(0, 0);
        this.pos = new Vector2(0, 0);
        this.trabado = string.Empty;
    }
    public virtual void Start()
    {
        if (DetectDevice.theDisplayType == DisplayType.retinaIPhone)
        {
            // Size and offset are scaled together so the wheel keeps its place relative to the
            // anchor: a 128 wheel at offset (80, -80) becomes 256 at (160, -160).
            this.size *= 2;
            this.relativePosition *= 2;
        }
        if (DetectDevice.theDisplayType == DisplayType.retinaIpad)
        {
            this.size *= 4;
            this.relativePosition *= 4;
        }
        this.UpdateSettings();
    }
    public virtual void UpdateSettings()
    {
        var anchor = new Vector2(0, 0);
        // GUI coordinates grow downward, so top anchors use y 0 and bottom ones use Screen.height.
        // Halving uses integer division, so a width of 1023 gives 511.
        switch (this.ScreenpointToAlign)
        {
            case AlignmentScreenpoint.TopLeft:
                anchor = new Vector2(0f, 0f);
                break;
            case AlignmentScreenpoint.TopMiddle:
                anchor = new Vector2(Screen.width / 2, 0f);
                break;
            case AlignmentScreenpoint.TopRight:
                anchor = new Vector2(Screen.width, 0f);
                break;
            case AlignmentScreenpoint.LeftMiddle:
                anchor = new Vector2(0f, Screen.height / 2);
                break;
            case AlignmentScreenpoint.RightMiddle:
                anchor = new Vector2(Screen.width, Screen.height / 2);
                break;
            case AlignmentScreenpoint.BottomLeft:
                anchor = new Vector2(0f, Screen.height);
                break;
            case AlignmentScreenpoint.BottomMiddle:
                anchor = new Vector2(Screen.width / 2, Screen.height);
                break;
            case AlignmentScreenpoint.BottomRight:
                anchor = new Vector2(Screen.width, Screen.height);
                break;
            default:
                break;
        }
        this.pos = anchor + this.relativePosition;
        // The rect is centered on pos, so the pivot equals pos: size 128 at pos (100, 200) gives a
        // rect starting at (36, 136) and a pivot of (100, 200).
        this.rect = new Rect(this.pos.x - (this.size.x * 0.5f), this.pos.y - (this.size.y * 0.5f), this.size.x, this.size.y);
        this.pivot = new Vector2(this.rect.xMin + (this.rect.width * 0.5f), this.rect.yMin + (this.rect.height * 0.5f));
    }
    public virtual void OnGUI()
    {
        var previousAngle = this.angle;
        this.angle = -this.steeringWheelScript.angle;
        this.trabado = null;
        // A jump of more than 180 degrees between calls is refused: the old angle is kept and
        // trabado names the side. For example, 170 to -190 gives derecha and leaves 170; otherwise
        // trabado is null.
        if (previousAngle - this.angle > 180)
        {
            this.trabado = "derecha";
            this.angle = previousAngle;
        }
        if (this.angle - previousAngle > 180)
        {
            this.trabado = "izquierda";
            this.angle = previousAngle;
        }
        if (Application.isEditor)
        {
            this.UpdateSettings();
        }
        // The saved matrix is restored after drawing, so the rotation does not carry into GUI
        // drawn later.
        var backupMatrix = GUI.matrix;
        GUIUtility.RotateAroundPivot(-this.angle, this.pivot);
        GUI.color = this.color;
        GUI.DrawTexture(this.rect, this.texture);
        GUI.matrix = backupMatrix;
    }
    public virtual void Main()
    {
    }
}
