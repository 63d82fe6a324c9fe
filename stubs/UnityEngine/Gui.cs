// A plain stand-in for the Unity engine: on-screen textures and immediate GUI drawing. Nothing is
// rendered; each draw is recorded for the host to show.
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>A texture by name only; there is no art.</summary>
    public class Texture2D : Object
    {
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
        public Texture2D texture;
        /// <summary>Where it lies, in screen pixels from the bottom-left; the host sets it.</summary>
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            var rect = this.pixelInset;
            return screenPosition.x >= rect.x && screenPosition.x < rect.x + rect.width && screenPosition.y >= rect.y && screenPosition.y < rect.y + rect.height;
        }
    }

    public struct GUIDraw
    {
        public Rect rect;
        public Texture2D texture;
        public Matrix4x4 matrix;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        /// <summary>The draws of this frame; the host clears it.</summary>
        public static readonly List<GUIDraw> drawn = new List<GUIDraw>();

        public static void DrawTexture(Rect position, Texture2D image)
        {
            GUI.drawn.Add(new GUIDraw { rect = position, texture = image, matrix = GUI.matrix });
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            var rotation = Numerics.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad, new Numerics.Vector3(pivotPoint.x, pivotPoint.y, 0));
            GUI.matrix = new Matrix4x4 { value = GUI.matrix.value * rotation };
        }
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
