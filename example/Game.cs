/*
 * Plays the game without the Unity engine: the constructor resets the engine's static state and
 * makes the splash scene, and each input line either sets input state (keys, mouse, touches, wheel
 * rpm and slip, truck speed, hitch overlap) or runs frames and prints a report. Frame sends the
 * scripts' messages in a fixed order to the live objects in GameObject.all and, when a script has
 * asked for a level, rebuilds the scene at the end of that frame. BuildDriving wires the driving
 * scene and keeps references in fields, which the commands and PrintState read later. A command
 * takes effect only in the frames run after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: builds the splash and driving scenes in code, runs
/// the frame loop and turns typed input lines into Unity's input and physics reports.
/// </summary>
public class Game
{
    /// <summary>
    /// Level names: the scene the constructor makes, and the only level Load can build.
    /// </summary>
    public const string Splash = "Splash";
    public const string Driving = "Driving";
    /// <summary>
    /// Name of the scene now built; PrintState prints the driving report only when this equals
    /// Driving.
    /// </summary>
    public string level;
    /// <summary>
    /// Count of frames run so far; Frame sets Time.time to frame/30, so frame 45 gives 1.50 s.
    /// </summary>
    public int frame;
    /// <summary>
    /// References into the driving scene, set by BuildDriving and null before it; the commands and
    /// PrintState read them.
    /// </summary>
    public CamionManejo truck;
    public PedalAcelerador pedalAcelerador;
    public PedalFreno pedalFreno;
    public PalancaCambios palancaCambios;
    public SteeringWheelGUI steeringWheel;
    public RotableGui volante;
    public SteeringWheelRetina steeringWheelRetina;
    public RotableGuiRetina volanteRetina;
    public EngancheCamion enganche;
    public Collider trailerHitch;
    public ConfigurableJoint joint;
    public SmoothFollow follow;
    public Transform cameraTarget;
    /// <summary>
    /// Every wheel collider Wheel makes, truck and trailer alike (six in the driving scene); the
    /// rpm and slip commands set all of them together.
    /// </summary>
    public List<WheelCollider> wheels = new List<WheelCollider>();
    /// <summary>
    /// Wheel mesh transforms in the order they are made: front left, front right, middle left,
    /// middle right, then the two trailer wheels, which is the order PrintState lists them in.
    /// </summary>
    public List<Transform> meshes = new List<Transform>();
    public List<WheelCollider> trailerWheels = new List<WheelCollider>();
    public AudioSource skidSound;
    /// <summary>
    /// While hitchOverlap is true the hitch script gets OnTriggerStay every frame; hitchLeft is set
    /// by "hitch off" so that one OnTriggerExit is sent on the next frame.
    /// </summary>
    private bool hitchOverlap;
    private bool hitchLeft;
    /// <summary>
    /// Objects already sent Start; Frame adds to it, and Load clears it so the new scene's objects
    /// are started again.
    /// </summary>
    private readonly HashSet<GameObject> started = new HashSet<GameObject>();

    /// <summary>
    /// Static engine state outlives a Game, so each static the game reads is reset here before the
    /// splash scene is made; the screen is fixed at 960 by 640, and only the platform and dpi vary.
    /// </summary>
    public Game(RuntimePlatform platform, float dpi)
    {
        Application.platform = platform;
        Application.levelToLoad = null;
        Screen.width = 960;
        Screen.height = 640;
        Screen.dpi = dpi;
        Input.touches = new Touch[0];
        Input.mouseButtons = new bool[3];
        Input.keys.Clear();
        // Copies the cleared buttons into the previous-frame state, so the first frame reports no
        // button-down.
        Input.EndFrame();
        DetectDevice.theDisplayType = DisplayType.normal;
        GameObject.all.Clear();
        this.level = Game.Splash;
        // The splash scene is one object whose SceneLoad gets the driving level's name and a time
        // of 2.
        var splash = this.Make(Game.Splash).AddComponent<SceneLoad>();
        splash.sceneName = Game.Driving;
        splash.time = 2;
    }

    /// <summary>One typed input line; see the README for the list.</summary>
    public void Line(string line)
    {
        // Splits on runs of spaces; a blank line or one starting with # does nothing, not even a
        // report.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        var args = words.Skip(1).ToArray();
        // Stays -1 unless the command is frames, so an unknown command, a failed guard (touch
        // arguments not in threes, hitch with anything but on or off) or a caught parse error ends
        // in the cannot-read message.
        var frames = -1;
        try
        {
            switch (words[0])
            {
                // Replaces the whole held set, so "keys" on its own releases every key.
                case "keys":
                    Input.keys.Clear();
                    Input.keys.UnionWith(args);
                    return;
                case "mouse":
                    Input.mousePosition = new Vector3(Game.Number(args[0]), Game.Number(args[1]), 0);
                    // Buttons are rebuilt from the listed indices, so unlisted ones are released;
                    // an index above 2 throws IndexOutOfRange after the position has already been
                    // set.
                    Input.mouseButtons = new bool[3];
                    foreach (var button in args.Skip(2))
                    {
                        Input.mouseButtons[int.Parse(button)] = true;
                    }
                    return;
                // Each touch is x, y and a phase name matched ignoring case; "touch" with no
                // arguments clears all touches.
                case "touch" when args.Length % 3 == 0:
                    Input.touches = Enumerable.Range(0, args.Length / 3).Select(n => new Touch { position = new Vector2(Game.Number(args[3 * n]), Game.Number(args[3 * n + 1])), phase = Enum.Parse<TouchPhase>(args[3 * n + 2], true) }).ToArray();
                    return;
                case "rpm":
                    var rpm = Game.Number(args[0]);
                    // Before the driving scene is built the list is empty and this changes
                    // nothing.
                    this.wheels.ForEach(w => w.rpm = rpm);
                    return;
                case "slip":
                    var slip = Game.Number(args[0]);
                    this.wheels.ForEach(w => w.sidewaysSlip = slip);
                    return;
                case "speed":
                    var speed = Game.Number(args[0]);
                    // On the splash scene there is no truck and nothing is set; the velocity
                    // points along the truck's facing, so a negative speed drives it backwards.
                    this.truck?.rigidbody.velocity = this.truck.transform.forward * speed;
                    return;
                case "hitch" when args.Length == 1 && (args[0] == "on" || args[0] == "off"):
                    this.hitchOverlap = args[0] == "on";
                    // "on" sets the overlap and cancels any pending exit; "off" clears the overlap
                    // and queues one exit.
                    this.hitchLeft = !this.hitchOverlap;
                    return;
                case "frames":
                    // "frames" alone runs one frame; "frames 0" runs none but still prints; a
                    // negative count is refused like any unreadable line.
                    frames = args.Length == 0 ? 1 : int.Parse(args[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException)
        {
        }
        if (frames < 0)
        {
            Console.WriteLine("cannot read: " + line);
            return;
        }
        for (; frames > 0; frames--)
        {
            this.Frame();
        }
        this.PrintState();
    }

    private static float Number(string text)
    {
        // Invariant culture, so 0.5 is read with a dot whatever the machine's locale; 0,5 throws
        // FormatException, which Line catches.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>One frame of 1/30 s, in Unity's order.</summary>
    public void Frame()
    {
        // Time is derived from the frame count, not summed, so it never drifts: frame 3 gives 0.10
        // s, with a delta of 1/30.
        this.frame++;
        Time.deltaTime = 1f / 30;
        Time.time = this.frame / 30f;
        // Drops the previous frame's draws so PrintState shows only this frame's OnGUI.
        GUI.drawn.Clear();
        // Start goes to each object on the first frame it is live, before any FixedUpdate; because
        // of the snapshot, objects made during a Start wait for the next frame.
        foreach (var o in GameObject.all.ToArray())
        {
            if (this.started.Add(o))
            {
                o.SendMessage("Start");
            }
        }
        this.Send("FixedUpdate");
        // Trigger messages follow FixedUpdate, as in Unity's physics step; the stay repeats every
        // frame until "hitch off", and the exit is sent once and then cleared.
        if (this.hitchOverlap)
        {
            this.enganche?.gameObject.SendMessage("OnTriggerStay", this.trailerHitch);
        }
        else if (this.hitchLeft)
        {
            this.enganche?.gameObject.SendMessage("OnTriggerExit", this.trailerHitch);
            this.hitchLeft = false;
        }
        this.Send("Update");
        // Coroutines resume after Update and before LateUpdate, as in Unity.
        MonoBehaviour.StepCoroutines();
        this.Send("LateUpdate");
        this.Send("OnGUI");
        // Must follow OnGUI, so that a button-down seen by this frame's scripts is over by the
        // next frame.
        Input.EndFrame();
        // Touches age after the frame: Ended ones are dropped and the rest become Stationary, so a
        // touch given as began is Began for one frame only.
        Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        // The level loads only after every message of the frame, so the asking script's scene runs
        // to the end of it, and the new objects get Start on the next frame; the request is
        // cleared even when Load refuses the name.
        if (Application.levelToLoad != null)
        {
            this.Load(Application.levelToLoad);
            Application.levelToLoad = null;
        }
    }

    private void Send(string message)
    {
        // A snapshot, so objects made, or the list cleared, while a message runs cannot break the
        // loop; new objects first get the message on the next frame.
        foreach (var o in GameObject.all.ToArray())
        {
            o.SendMessage(message);
        }
    }

    private void Load(string name)
    {
        // Only the driving level can be built; any other name leaves the current scene and level
        // as they are.
        if (name != Game.Driving)
        {
            Console.WriteLine("no level named " + name);
            return;
        }
        // Clearing the list removes every old object from messages and Find, and drops their
        // coroutines at the next StepCoroutines.
        GameObject.all.Clear();
        this.started.Clear();
        this.level = name;
        this.BuildDriving();
    }

    /// <summary>
    /// Each new GameObject registers itself in GameObject.all, so making it is enough for it to get
    /// messages.
    /// </summary>
    private GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    private static Texture2D Texture(string name)
    {
        return new Texture2D { name = name };
    }

    /// <summary>An on-screen control at a rect in screen pixels from the bottom-left.</summary>
    private GameObject Control(string name, float x, float y, float width, float height)
    {
        var o = this.Make(name);
        var gui = o.AddComponent<GUITexture>();
        gui.pixelInset = new Rect(x, y, width, height);
        // The texture is named after the control, and that name is how PrintState reports it.
        gui.texture = Game.Texture(name);
        return o;
    }

    private WheelCollider Wheel(string name, float x, float z, List<WheelCollider> list)
    {
        // Wheel colliders stand 0.5 above the ground at the given x and z; each goes into wheels
        // as well as the given list.
        var wheel = this.Make(name, x, 0.5f, z).AddComponent<WheelCollider>();
        this.wheels.Add(wheel);
        list.Add(wheel);
        return wheel;
    }

    private T Mesh<T>(WheelCollider wheel) where T : MonoBehaviour, new()
    {
        var at = wheel.transform.position;
        // The mesh stands where its collider is and takes the collider's name with Mesh added.
        var mesh = this.Make(wheel.gameObject.name + "Mesh", at.x, at.y, at.z);
        this.meshes.Add(mesh.transform);
        return mesh.AddComponent<T>();
    }

    /// <summary>The driving scene, wired as the inspector would wire it.</summary>
    private void BuildDriving()
    {
        var detect = this.Make("DetectDevice").AddComponent<DetectDevice>();
        var lowRes = this.Make("LowRes");
        var hiRes = this.Make("HiRes");
        detect.camera = this.Make("Main Camera", 0, 5, -10);
        this.follow = detect.camera.AddComponent<SmoothFollow>();
        var truck = this.Make("Trackor");
        var body = truck.AddComponent<Rigidbody>();
        truck.AddComponent<AudioSource>();
        this.truck = truck.AddComponent<CamionManejo>();
        this.truck.CenterOfMass = this.Make("CenterOfMass", 0, 0.8f, 0).transform;
        var truckWheels = new List<WheelCollider>();
        this.truck.FrontLeftWheel = this.Wheel("FrontLeftWheel", -1, 3, truckWheels);
        this.truck.FrontRightWheel = this.Wheel("FrontRightWheel", 1, 3, truckWheels);
        this.truck.MiddleLeftWheel = this.Wheel("MiddleLeftWheel", -1, -1, truckWheels);
        this.truck.MiddleRightWheel = this.Wheel("MiddleRightWheel", 1, -1, truckWheels);
        this.truck.GearRatio = new float[] { 8, 5, 3, 2 };
        this.cameraTarget = this.Make("CameraTarget", 0, 2, 0).transform;
        this.cameraTarget.gameObject.AddComponent<RotateCamera>();
        this.follow.target = this.cameraTarget;

        var skidMark = this.Make("SkidMark");
        this.skidSound = this.Make("SkidSound").AddComponent<AudioSource>();
        // Front wheels get WheelAlignment_Script meshes and middle wheels WheelAlignment meshes;
        // all share the one SkidMark object, whose clones PrintState counts.
        foreach (var wheel in truckWheels)
        {
            if (wheel == this.truck.FrontLeftWheel || wheel == this.truck.FrontRightWheel)
            {
                var front = this.Mesh<WheelAlignment_Script>(wheel);
                front.CorrespondingCollider = wheel;
                front.SlipPrefab = skidMark;
            }
            else
            {
                var middle = this.Mesh<WheelAlignment>(wheel);
                middle.CorrespondingCollider = wheel;
                middle.SlipPrefab = skidMark;
            }
        }

        // The trailer stands 8 behind the truck; the two hitch colliders sit 0.5 apart on the
        // centre line.
        var trailer = this.Make("Acoplado", 0, 0, -8);
        trailer.AddComponent<Rigidbody>();
        this.joint = trailer.AddComponent<ConfigurableJoint>();
        var hitch = this.Make("EngancheCamion", 0, 1, -3);
        hitch.tag = "EngancheCamion";
        hitch.AddComponent<Collider>();
        this.enganche = hitch.AddComponent<EngancheCamion>();
        var trailerHitch = this.Make("EngancheAcoplado", 0, 1, -3.5f);
        trailerHitch.tag = "EngancheAcoplado";
        this.trailerHitch = trailerHitch.AddComponent<Collider>();
        // Trailer wheels also go into wheels, so the rpm and slip commands reach them too.
        this.Wheel("AcopladoLeftWheel", -1, -10, this.trailerWheels);
        this.Wheel("AcopladoRightWheel", 1, -10, this.trailerWheels);
        foreach (var wheel in this.trailerWheels)
        {
            var mesh = this.Mesh<WheelAlignment>(wheel);
            mesh.CorrespondingCollider = wheel;
            mesh.SlipPrefab = skidMark;
            mesh.acoplado = true;
            mesh.cfgJoint = this.joint;
            mesh.engancheAcoplado = this.enganche;
            mesh.CorrespondingColliderRotation = this.truck.MiddleLeftWheel;
        }

        // Layout in pixels from the bottom-left of the 960 by 640 screen: the hitch button at top
        // right, the pedals and lever along the bottom right, the camera buttons near the middle.
        var button = this.Control("BotonEnganchar", 840, 500, 100, 100).AddComponent<BotonEngancharDesenganchar>();
        button.smoothFollow = this.follow;
        button.truckScript = this.truck;
        button.engancheAcopladoScript = this.enganche;
        // The hitch script is given the button's own GUITexture, so any texture it sets there is
        // what PrintState reports for the button.
        this.enganche.guiEnganche = button.guiTexture;
        this.enganche.texturaEnganchar = Game.Texture("enganchar");
        this.enganche.texturatDesenganchar = Game.Texture("desenganchar");
        this.enganche.cfgJoint = this.joint;
        this.enganche.engancheCamion = body;
        this.truck.pedalAcelerador = this.pedalAcelerador = this.Control("PedalAcelerador", 840, 20, 100, 150).AddComponent<PedalAcelerador>();
        this.truck.pedalFreno = this.pedalFreno = this.Control("PedalFreno", 720, 20, 100, 150).AddComponent<PedalFreno>();
        this.truck.palancaCambios = this.palancaCambios = this.Control("PalancaCambios", 600, 20, 100, 150).AddComponent<PalancaCambios>();
        this.palancaCambios.gTexture = this.palancaCambios.guiTexture;
        // The lever starts out showing its forward texture.
        this.palancaCambios.texturaForward = this.palancaCambios.gTexture.texture = Game.Texture("palancaForward");
        this.palancaCambios.texturaReverse = Game.Texture("palancaReverse");
        foreach (var direction in new[] { Directions.izquierda, Directions.derecha })
        {
            // The camera buttons sit at x 340 for izquierda and 460 for derecha.
            var cameraButton = this.Control("Camara" + direction, direction == Directions.izquierda ? 340 : 460, 20, 100, 80).AddComponent<CameraControl>();
            cameraButton.cameraTarget = this.cameraTarget;
            cameraButton.direction = direction;
        }

        // LowRes and HiRes each get a steering wheel and a rotating texture wired to each other;
        // the retina pair sits at twice the offset.
        this.steeringWheel = lowRes.AddComponent<SteeringWheelGUI>();
        this.truck.volante = this.volante = lowRes.AddComponent<RotableGui>();
        this.steeringWheel.rotableGUIScript = this.volante;
        this.volante.steeringWheelScript = this.steeringWheel;
        this.volante.texture = Game.Texture("volante");
        this.volante.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
        this.volante.relativePosition = new Vector2(80, -80);
        this.steeringWheelRetina = hiRes.AddComponent<SteeringWheelRetina>();
        this.volanteRetina = hiRes.AddComponent<RotableGuiRetina>();
        this.steeringWheelRetina.rotableGUIScript = this.volanteRetina;
        this.volanteRetina.steeringWheelScript = this.steeringWheelRetina;
        this.volanteRetina.texture = Game.Texture("volanteRetina");
        this.volanteRetina.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
        this.volanteRetina.relativePosition = new Vector2(160, -160);
    }

    /// <summary>The degrees a wheel mesh has rolled about its axle, whatever its steer.</summary>
    public static float Roll(Transform mesh)
    {
        // For a roll of a about the axle, up is (0, cos a, sin a) and forward is (0, -sin a, cos
        // a), so Atan2 returns a in -180 to 180; a turn about world y leaves those y parts
        // unchanged. For a at 30: forward.y is -0.5, up.y is 0.866, giving 30.
        return MathF.Atan2(-mesh.forward.y, mesh.up.y) * Mathf.Rad2Deg;
    }

    public static float Yaw(Transform transform)
    {
        // Heading about y in degrees: 0 when facing +z, 90 when facing +x.
        return MathF.Atan2(transform.forward.x, transform.forward.z) * Mathf.Rad2Deg;
    }

    private void PrintState()
    {
        Console.WriteLine($"frame {this.frame}, time {Time.time:0.00} s, level {this.level}, display {DetectDevice.theDisplayType}");
        // The splash scene has none of the driving references, so only the first line is printed.
        if (this.level != Game.Driving)
        {
            return;
        }
        var t = this.truck;
        Console.WriteLine($"  accelerator {this.pedalAcelerador.forward}, brake {this.pedalFreno.brake}, lever {(this.palancaCambios.palancaReversa ? "reverse" : "forward")} ({this.palancaCambios.gTexture.texture.name})");
        Console.WriteLine($"  truck: gear {t.CurrentGear}, drive {t.MiddleLeftWheel.motorTorque:0.0}, brake {t.MiddleLeftWheel.brakeTorque:0}, steer {t.FrontLeftWheel.steerAngle:0.0}, engine pitch {t.audio.pitch:0.00}, trailer attached {t.AttachedTrailer}");
        Console.WriteLine($"  wheel: angle {this.steeringWheel.angle:0.0}, steer {this.steeringWheel.steerAngle:0.00}, trabado {this.volante.trabado ?? "-"}; retina: angle {this.steeringWheelRetina.angle:0.0}, trabado {this.volanteRetina.trabado ?? "-"}");
        foreach (var draw in GUI.drawn)
        {
            // A z rotation in a System.Numerics matrix has cos in M11 and sin in M12, so this
            // recovers the GUI turn in degrees.
            Console.WriteLine($"  drawn {draw.texture.name} at {draw.rect}, turned {MathF.Atan2(draw.matrix.value.M12, draw.matrix.value.M11) * Mathf.Rad2Deg:0.0}");
        }
        var button = this.enganche.guiEnganche;
        Console.WriteLine($"  hitch: allowed {this.enganche.permitirEnganchar}, hitched {this.enganche.enganchado}, button {(button.enabled ? "shown" : "hidden")} ({button.texture.name}), joint to {this.joint.connectedBody?.gameObject.name ?? "-"}, z {this.joint.zMotion}");
        Console.WriteLine($"  camera {(this.follow.closeCamera ? "near" : "far")} at {this.follow.transform.position}, target yaw {Game.Yaw(this.cameraTarget):0.0}");
        Console.WriteLine($"  meshes (height/roll): {string.Join(", ", this.meshes.Select(m => $"{m.position.y:0.00}/{Game.Roll(m):0}"))}; trailer brake {this.trailerWheels[0].brakeTorque:0}");
        // Skid marks are counted as objects whose names end in (Clone), the suffix Instantiate
        // adds.
        Console.WriteLine($"  skid marks {GameObject.all.Count(o => o.name.EndsWith("(Clone)"))}, skid sound {(this.skidSound.isPlaying ? "playing" : "off")} at pitch {this.skidSound.pitch:0.00}");
    }
}
