/*
 * Holds static flags shared by other scripts; PedalAcelerador reads autoAccel to keep the
 * accelerator pressed.
 */
using UnityEngine;
[System.Serializable]
public class Globals : MonoBehaviour
{
    [System.NonSerialized]
    public static bool autoAccel;
    [System.NonSerialized]
    public static bool isMobile;
    static Globals()
    {
    }
    public Globals()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
