// A short host that plays the Unity engine's part for the scripts: it builds the scenes the
// scripts look up by name, calls their callbacks frame by frame, moves the rigidbodies and takes
// the player's input as typed lines (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Global;
using UnityEngine;

/// <summary>
/// Runs the game scripts without the engine. Run reads one command per line. The input commands
/// stage key, mouse and test events in the fields below, and each frame turns them into Input state
/// and callbacks. Load rebuilds the scene whenever a script sets Application.levelToLoad.
/// </summary>
public class Host
{
    /// <summary>
    /// Indexes 0 to 3 are the rods that BuildGameRoom creates, in this order; "show" prints them in
    /// the same order after the ball.
    /// </summary>
    private static readonly string[] STICKS = { "computerStickLeft", "computerStickRight", "playerStickLeft", "playerStickRight" };

    /// <summary>
    /// Every object that Make creates, in creation order. Callbacks and physics run in this order.
    /// Objects that scripts create themselves with new GameObject are not in it, so they get no
    /// callbacks and do not move.
    /// </summary>
    private static readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Keys to report as down at the next frame. They also become held at that frame.
    /// </summary>
    private readonly HashSet<string> pressed = new HashSet<string>();
    /// <summary>
    /// Keys to report as up at the next frame. They stop being held at that frame.
    /// </summary>
    private readonly HashSet<string> released = new HashSet<string>();
    /// <summary>
    /// Keys typed with "key". After the frame that reports them down, they move into released, so
    /// "key a" followed by "frames 2" gives a down in the first frame and an up in the second.
    /// </summary>
    private readonly HashSet<string> tapped = new HashSet<string>();
    /// <summary>
    /// Set by "click" and cleared after one frame, so a click reaches exactly one OnGUI pass.
    /// </summary>
    private bool click;

    public static void Main()
    {
        // Commands come from standard input until it ends.
        new Host().Run(Console.In);
    }

    public void Run(TextReader input)
    {
        // This is set before the first Load so that the scripts' Awake and Start already see the
        // step. Physics and Rigidbody.AddForce also use it.
        Time.fixedDeltaTime = 1f / Params.FIXED_FRAMERATE;
        // first is true here, so the opening menu gets no OnLevelWasLoaded.
        Load("menu", true);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Runs of spaces are dropped, so argument positions do not shift.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                // Every word is parsed, the command included, and non-numbers become 0, so n[i]
                // matches words[i]. A command with too few words throws IndexOutOfRangeException,
                // and Run does not catch it.
                Command(words[0], Array.ConvertAll(words, word => float.TryParse(word, out float number) ? number : 0), words);
            }
        }
    }

    private void Command(string command, float[] n, string[] words)
    {
        // This is looked up for every command. In the menu scene it is null, so "ball", "trigger"
        // and "hit" throw there.
        GameObject ball = GameObject.Find("ball");
        switch (command)
        {
            case "frames":
                // Runs ceil(n[1]) frames: "frames 2.5" runs 3, and a missing or non-numeric count
                // runs none.
                for (int i = 0; i < n[1]; i++)
                {
                    Frame();
                }
                break;
            case "key":
                pressed.Add(words[1]);
                tapped.Add(words[1]);
                break;
            case "hold":
                // A release typed before it in the same frame is taken back: the key stays held.
                released.Remove(words[1]);
                pressed.Add(words[1]);
                break;
            case "release":
                released.Add(words[1]);
                break;
            case "move":
                // The axes keep these values until the next "move", because Frame never resets
                // them.
                Input.axes["Mouse X"] = n[1];
                Input.axes["Mouse Y"] = n[2];
                break;
            case "mouse":
            case "click":
                Event.current.mousePosition = new Vector2(n[1], n[2]);
                // A plain "mouse" sets this to false, which cancels a "click" typed earlier before
                // the same frame.
                click = command == "click";
                break;
            case "ball":
                // The velocity takes x and z from the arguments and always has a vertical part of
                // 0.
                ball.GetComponent<Rigidbody>().position = new Vector3(n[1], n[2], n[3]);
                ball.GetComponent<Rigidbody>().velocity = new Vector3(n[4], 0, n[5]);
                break;
            case "trigger":
                // Only the ball's scripts are told. The named object must exist and is passed
                // through its Collider.
                ball.SendMessage("OnTriggerEnter", GameObject.Find(words[1]).GetComponent<Collider>());
                break;
            case "hit":
                // A rod is touched on its first figure.
                GameObject target = GameObject.Find(words[1]);
                Rigidbody stick = target.GetComponent<Rigidbody>();
                // Walls and goals have no Rigidbody, so their own collider is used. A rod's
                // collider comes from its child kicker1.
                Collider collider = stick == null ? target.GetComponent<Collider>() : target.transform.Find("kicker1").collider;
                ContactPoint contact = new ContactPoint { otherCollider = collider, normal = new Vector3(n[2], n[3], n[4]) };
                // n[2] to n[4] give the contact normal. n[5] becomes only the vertical part of
                // impactForceSum. rigidbody is the rod, or null for a wall or goal.
                ball.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact }, impactForceSum = new Vector3(0, n[5], 0), rigidbody = stick });
                break;
            case "show":
                // Prints the texts drawn in the last frame's OnGUI pass, because Frame clears the
                // list just before that pass.
                foreach (KeyValuePair<Rect, string> text in GUI.drawn)
                {
                    Console.WriteLine("\"" + text.Value + "\" at " + text.Key.x + " " + text.Key.y + " " + text.Key.width + " " + text.Key.height);
                }
                foreach (string name in new[] { "ball" }.Concat(STICKS))
                {
                    // Names that are missing in the current scene are skipped.
                    Rigidbody body = GameObject.Find(name)?.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        Console.WriteLine(name + " position " + body.position + " velocity " + body.velocity + " angular " + body.angularVelocity);
                    }
                }
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    private void Frame()
    {
        // down and up last one frame, while held carries over from frame to frame.
        Input.down.Clear();
        Input.up.Clear();
        // pressed is applied before released. A key that is both pressed and released for the same
        // frame is therefore reported as down and up in that frame and ends up not held.
        foreach (string name in pressed)
        {
            Input.down.Add(name);
            Input.held.Add(name);
        }
        foreach (string name in released)
        {
            Input.up.Add(name);
            Input.held.Remove(name);
        }
        // Each staged edge is reported in one frame only.
        pressed.Clear();
        released.Clear();

        // One fixed step per frame: FixedUpdate sets velocities, Physics moves the bodies, and
        // Update sees the new positions.
        Send("FixedUpdate");
        Physics();
        Send("Update");
        // This resets the GUI state so that "show" and GUI.changed reflect only this pass.
        GUI.drawn.Clear();
        GUI.changed = false;
        Event.current.type = click ? EventType.MouseDown : EventType.Repaint;
        click = false;
        Send("OnGUI");
        // Restored so that GUI calls outside OnGUI never see a MouseDown.
        Event.current.type = EventType.Repaint;

        // Keys tapped in this frame become releases for the next frame.
        released.UnionWith(tapped);
        tapped.Clear();
        // The level is switched only after all callbacks of the frame have run. "0" and "menu"
        // load the menu, and any other name loads the game room.
        if (Application.levelToLoad != null)
        {
            string level = Application.levelToLoad;
            Application.levelToLoad = null;
            Load(level == "0" || level == "menu" ? "menu" : "gameRoom", false);
        }
    }

    /// <summary>
    /// Moves every rigidbody by its velocity and turns it by its angular velocity over one fixed
    /// step. The ball does not sink into the floor.
    /// </summary>
    private void Physics()
    {
        // Each call moves the bodies by exactly one fixed step, whatever the number of frames.
        float step = Time.fixedDeltaTime;
        foreach (GameObject gameObject in objects)
        {
            Rigidbody body = gameObject.GetComponent<Rigidbody>();
            if (body == null)
            {
                continue;
            }
            // This is tested before the move, so a body that starts the step below y 0 is never
            // pushed back up to the floor.
            bool onTable = body.position.y >= 0;
            body.position = body.position + body.velocity * step;
            Vector3 spin = body.angularVelocity;
            // The length of the angular velocity, in radians per second, is turned into degrees
            // for one step. With a spin of (0, 0, π) and a step of 0.1, the angle is π·0.1·180/π =
            // 18 degrees.
            double angle = Math.Sqrt(spin.x * spin.x + spin.y * spin.y + spin.z * spin.z) * step * 180 / Math.PI;
            // This skips a zero spin, whose axis has no length to divide by in AngleAxis.
            if (angle > 0)
            {
                // The turn is applied on the left, so the spin axis is taken in world space.
                body.transform.rotation = Quaternion.AngleAxis((float)angle, spin) * body.transform.rotation;
            }
            SphereCollider sphere = gameObject.GetComponent<SphereCollider>();
            // Only the ball has a SphereCollider, so only the ball is clamped. With radius 1.5, a
            // ball that ends the step at y 1.3 with a vertical velocity of -10 is set back to y
            // 1.5 with a vertical velocity of 0. An upward velocity is kept.
            if (sphere != null && onTable && body.position.y < sphere.radius)
            {
                body.position = new Vector3(body.position.x, sphere.radius, body.position.z);
                body.velocity = new Vector3(body.velocity.x, Math.Max(body.velocity.y, 0), body.velocity.z);
            }
        }
    }

    private void Send(string methodName)
    {
        foreach (GameObject gameObject in objects.ToArray())
        {
            // Objects are called in list order, and each object's scripts in the order their
            // components were added.
            gameObject.SendMessage(methodName);
        }
    }

    /// <summary>
    /// The objects of the scene before are gone; the new scene's scripts get Awake, then
    /// OnLevelWasLoaded (not for the first scene of the run), then Start.
    /// </summary>
    private void Load(string scene, bool first)
    {
        foreach (GameObject gameObject in objects)
        {
            // Destroy takes the object out of GameObject.scene, so GameObject.Find stops returning
            // objects of the old scene.
            UnityEngine.Object.Destroy(gameObject);
        }
        objects.Clear();
        if (scene == "menu")
        {
            GameObject menu = Make("menu", null, 0, 0, 0, "Untagged");
            MenuGUIScript menuGUI = menu.AddComponent<MenuGUIScript>();
            // These are blank skins, set before Awake.
            menuGUI.guiSkin = new GUISkin();
            menuGUI.secondaryGuiSkin = new GUISkin();
            menuGUI.ternaryGuiSkin = new GUISkin();
            menuGUI.versionGuiSkin = new GUISkin();
            menuGUI.titleGuiSkin = new GUISkin();
            menu.AddComponent<KongregateAction>();
        }
        else
        {
            BuildGameRoom();
        }
        Send("Awake");
        if (!first)
        {
            Send("OnLevelWasLoaded");
        }
        Send("Start");
    }

    private void BuildGameRoom()
    {
        GameObject table = Make("table", null, 0, 0, 0, "Untagged");
        // The floor spans 78 across z and 90 along x. The side walls are at z ±39 and the end
        // walls at x ±45, matching these extents.
        Make("floor", table, 0, 0, 0, "floor").AddComponent<BoxCollider>().size = new Vector3(78, 0, 90);
        Make("mantinelL", table, 0, 0, 39, "mantinel").AddComponent<BoxCollider>();
        Make("mantinelR", table, 0, 0, -39, "mantinel").AddComponent<BoxCollider>();
        Make("mantinelBranaPredni", table, 45, 0, 0, "brana").AddComponent<BoxCollider>();
        Make("mantinelBranaZadni", table, -45, 0, 0, "brana").AddComponent<BoxCollider>();
        // GoalLeft is the computer's goal.
        Make("GoalLeft", table, -45, 0, 0, "goal").AddComponent<BoxCollider>().size = new Vector3(20, 0, 0);
        Make("GoalRight", table, 45, 0, 0, "goal").AddComponent<BoxCollider>().size = new Vector3(20, 0, 0);

        // Computer rods are at negative x and player rods mirror them at positive x. The left rods
        // carry one figure at z 0, the right rods two at z ±15.
        Rigidbody computerStickLeft = Stick(STICKS[0], -30, "kickerComputer", 0);
        Rigidbody computerStickRight = Stick(STICKS[1], -8, "kickerComputer", 15, -15);
        Rigidbody playerStickLeft = Stick(STICKS[2], 30, "kicker", 0);
        Rigidbody playerStickRight = Stick(STICKS[3], 8, "kicker", 15, -15);

        // The ball starts at y 1.5, its radius, so it rests on the floor plane.
        GameObject ball = Make("ball", null, 0, 1.5f, 0, "Untagged");
        ball.AddComponent<SphereCollider>().radius = 1.5f;
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BallCorrection>().multiplier = 1;
        SoundSystem sounds = ball.AddComponent<SoundSystem>();
        sounds.ballToBack = Sound("ballToBack", ball);
        sounds.ballToFloor = Sound("ballToFloor", ball);
        sounds.ballToSideTable = Sound("ballToSideTable", ball);
        sounds.goal = Sound("goal", ball);
        sounds.hardShot = Sound("hardShot", ball);
        sounds.pass = Sound("pass", ball);
        sounds.passShootStop = Sound("passShootStop", ball);
        sounds.playerStickLeft = playerStickLeft;
        sounds.playerStickRight = playerStickRight;
        sounds.computerStickLeft = computerStickLeft;
        sounds.computerStickRight = computerStickRight;

        GameObject game = Make("game", null, 0, 0, 0, "Untagged");
        // GameScript receives only the player's left rod.
        game.AddComponent<GameScript>().playerStickLeft = playerStickLeft;
        GuiScript gui = game.AddComponent<GuiScript>();
        gui.guiSkin = new GUISkin();
        gui.secondaryGuiSkin = new GUISkin();
        gui.ternaryGuiSkin = new GUISkin();
        // Each player rod gets a MoveStick pointing at the other player rod. The computer rods get
        // none.
        playerStickLeft.gameObject.AddComponent<MoveStick>().otherStick = playerStickRight.gameObject;
        // The field rod has its own primary control, as the engine's inspector sets it per rod.
        MoveStick fieldRod = playerStickRight.gameObject.AddComponent<MoveStick>();
        fieldRod.otherStick = playerStickLeft.gameObject;
        fieldRod.primaryButton = "Fire2";
        fieldRod.secondaryButton = "Fire1";
        fieldRod.primaryKey = "w";
        fieldRod.secondaryKey = "q";
    }

    /// <summary>
    /// A rod at y 7 with a figure at each z: the figure's foot is 6 below the rod's axis.
    /// </summary>
    private Rigidbody Stick(string name, float x, string tag, params float[] figureZs)
    {
        GameObject stick = Make(name, null, x, 7, 0, "Untagged");
        for (int i = 0; i < figureZs.Length; i++)
        {
            // Figures are named kicker1, kicker2 and so on, and are children of the rod, so they
            // follow its position and rotation. "hit" relies on kicker1.
            GameObject figure = Make("kicker" + (i + 1), stick, 0, 0, figureZs[i], tag);
            figure.AddComponent<BoxCollider>();
            Make("steerMiddleA", figure, 0, 0, 0, "Untagged");
            Make("steerBottomA", figure, 0, -6, 0, "Untagged");
            // The side, front and back points sit 1 unit around the foot point in z and x.
            Make("steerLeftA", figure, 0, -6, 1, "Untagged");
            Make("steerRightA", figure, 0, -6, -1, "Untagged");
            Make("steerFrontA", figure, 1, -6, 0, "Untagged");
            Make("steerBackA", figure, -1, -6, 0, "Untagged");
        }
        // The Rigidbody is added after the figures and returned, so the callers can wire it into
        // scripts.
        return stick.AddComponent<Rigidbody>();
    }

    private AudioSource Sound(string name, GameObject parent)
    {
        // The child sits at the parent's origin. Its name is what AudioSource.Play writes out.
        return Make(name, parent, 0, 0, 0, "Untagged").AddComponent<AudioSource>();
    }

    private GameObject Make(string name, GameObject parent, float x, float y, float z, string tag)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        // A null parent makes the object a root.
        gameObject.transform.parent = parent?.transform;
        // The coordinates are local to the parent when there is one.
        gameObject.transform.localPosition = new Vector3(x, y, z);
        // Only objects added here get callbacks and physics. The GameObject constructor separately
        // registers the object for GameObject.Find.
        objects.Add(gameObject);
        return gameObject;
    }
}
