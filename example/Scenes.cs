/*
 * Turns a scene name into a set of GameObjects wired to the game's scripts, using shared helpers
 * that make a child at a local offset and a text label. A level is built in order: first the ball
 * and solids, then the VR rig or PC player that supplies the club's holder, then the putter and
 * the score texts hung from that holder. The two controller devices are static fields, so they
 * survive scene loads. Controller connects them when a VR level is built and also serves later xr
 * commands.
 */
using System;
using HeathenEngineering.UX.Samples;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;

/// <summary>
/// Builds each scene's objects in plain code, with the fields, tags and children that the scripts
/// expect, as the saved scenes would hold them. A name with no scene gives an empty scene.
/// </summary>
public static class Scenes
{
    // The headset's two controllers, connected when a VR scene loads.
    static InputDevice left, right;

    public static void Build(string sceneName)
    {
        // The prefixes include their trailing space, so a bare "Menu" or "Level" matches nothing
        // and builds nothing.
        if (sceneName.StartsWith("Menu "))
        {
            Menu();
        }
        else if (sceneName.StartsWith("Level ") || sceneName == "Tutorial VR")
        {
            // For example, "Level 2 VR" gives Level(true, false) and "Level 1 PC" gives
            // Level(false, false). "Tutorial VR" is the only name without the Level prefix that
            // comes here, and it gives Level(true, true).
            Level(sceneName.EndsWith(" VR"), sceneName == "Tutorial VR");
        }
        else if (sceneName.StartsWith("EndScene "))
        {
            EndScene();
        }
    }

    /// <summary>
    /// The parent is set before the offset is written, so x, y and z are local to the parent, or
    /// world coordinates when the parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static Text Label(string name, Transform parent, string text, bool shown = true)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        // A hidden label still exists and its script can activate it, but GameObject.Find skips it
        // until then.
        label.gameObject.SetActive(shown);
        return label;
    }

    static void Menu()
    {
        ChangeScene menu = Make("Menu", null).AddComponent<ChangeScene>();
        menu.mainmenuButtons = Make("MainButtons", menu.transform);
        menu.selectlevelButtons = Make("LevelButtons", menu.transform);
        menu.selectlevelButtons.SetActive(false);
        OpenClose start = Make("StartButton", menu.mainmenuButtons.transform, 0, 1, 0).AddComponent<OpenClose>();
        // The curve rises from 1 to 1.1 at time 0.235 and returns to 1 at 0.47.
        start.curveUp = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.235f, 1.1f), new Keyframe(0.47f, 1));
        ToggleSetAnimatorBoolean toggle = Make("Toggle", menu.transform).AddComponent<ToggleSetAnimatorBoolean>();
        toggle.animator = toggle.gameObject.AddComponent<Animator>();
        toggle.booleanName = "On";
    }

    public static void Level(bool vr, bool tutorial)
    {
        GameObject ball = Make("Ball", null, 0, 0.05f, 1.2f);
        GolfBall golfBall = ball.AddComponent<GolfBall>();
        // With drag 1 the engine loop multiplies the ball's speed by 1 - deltaTime each frame, for
        // example 0.98 at 0.02 seconds, so a putt slows to a stop.
        ball.AddComponent<Rigidbody>().drag = 1f;
        ball.AddComponent<Collider>();
        ball.AddComponent<AudioSource>();
        // Each solid's forward points back toward the ball. Yaw 180 turns forward to (0, 0, -1)
        // for the boundary at z 10 and the hole at z 6, and yaw -90 turns it to (-1, 0, 0) for the
        // wall at x 3.
        Solid("Boundary", "boundary", 0, 10, 180);
        Solid("Hole", "hole", 0, 6, 180);
        Solid("ReboundWall", "rebound", 3, 3, -90);

        // The club is swung by the pivot on PC and held in the right hand in VR.
        Transform holder;
        // This one hidden text is shared: the rig or player and the ball's script all get the same
        // object, and it is moved onto the score panel further down.
        Text outOfBounds = Label("OutOfBoundsText", null, "Out of bounds!", false);
        if (vr)
        {
            CameraFollowVR rig = Make("XR Rig", null).AddComponent<CameraFollowVR>();
            rig.ball = ball.transform;
            rig.outOfBoundsText = outOfBounds;
            // The VR camera sits 1.6 above the rig, and the PC camera sits 0.6 above a player
            // standing at y 1, so both views end up at world height 1.6.
            MainCamera(rig.transform, 1.6f);
            Hand("LeftHand", rig.transform, -0.2f, InputDeviceCharacteristics.Left);
            holder = Hand("RightHand", rig.transform, 0.2f, InputDeviceCharacteristics.Right);
            // Connects both controllers while the level is built, before any script's first frame
            // runs; a device that is already valid is kept.
            Controller("left", "on", 0);
            Controller("right", "on", 0);
        }
        else
        {
            PlayerMovement player = Make("Player", null, 0, 1, 0).AddComponent<PlayerMovement>();
            player.ball = ball.transform;
            player.outOfBoundsText = outOfBounds;
            player.cameraTransform = MainCamera(player.transform, 0.6f);
            CameraController look = player.cameraTransform.gameObject.AddComponent<CameraController>();
            look.menuPanel = Make("PauseMenu", player.cameraTransform);
            look.menuPanel.SetActive(false);
            // The pivot hangs 0.6 below and 1 ahead of the camera, so the club moves with the
            // view.
            holder = Make("ClubPivot", player.cameraTransform, 0, -0.6f, 1).transform;
            holder.gameObject.AddComponent<HandController>();
        }

        // The putter and its head are built after the branch so that both modes share them; only
        // the holder differs.
        golfBall.golfPutter = Make("Putter", holder, 0, -0.45f, 0);
        golfBall.golfPutter.AddComponent<Collider>();
        GameObject clubHead = Make("ClubHead", golfBall.golfPutter.transform, 0, -0.5f, 0);
        clubHead.tag = "golfclub";
        clubHead.AddComponent<Collider>().isTrigger = true;
        clubHead.AddComponent<GolfHead>().maxVel = 10f;

        // In VR the texts stand on a panel in the right hand, kept upright.
        Transform panel = Make("ScorePanel", vr ? holder : null, 0, 0.2f, 0).transform;
        if (vr)
        {
            panel.gameObject.AddComponent<RotationLock>();
        }
        // Reparenting keeps the text's world position, so it stays where it was and only follows
        // the panel from here on.
        outOfBounds.transform.parent = panel;
        golfBall.outOfBoundsText = outOfBounds;
        golfBall.scoreText = Label("ScoreText", panel, "");
        golfBall.holeCompletionText = Label("HoleCompletionText", panel, "Hole complete!", false);
        golfBall.instructionsText = Label("InstructionsText", panel, "Hit the ball into the hole");
        if (tutorial)
        {
            Tutorial();
        }
    }

    // A solid collider facing the ball: its forward is the contact's normal.
    static void Solid(string name, string tag, float x, float z, float yaw)
    {
        GameObject solid = Make(name, null, x, 0, z);
        solid.tag = tag;
        solid.transform.rotation = Quaternion.Euler(0, yaw, 0);
        solid.AddComponent<Collider>();
    }

    static Transform MainCamera(Transform parent, float height)
    {
        GameObject view = Make("Main Camera", parent, 0, height, 0);
        // Camera.main finds the camera by this tag.
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        return view.transform;
    }

    static Transform Hand(string name, Transform rig, float x, InputDeviceCharacteristics side)
    {
        HandPresence hand = Make(name, rig, x, 1, 0.3f).AddComponent<HandPresence>();
        // Side plus Controller is the same set that Controller connects with, so
        // GetDevicesWithCharacteristics with this value matches that device.
        hand.controllerCharacteristics = side | InputDeviceCharacteristics.Controller;
        hand.handAnimator = hand.gameObject.AddComponent<Animator>();
        return hand.transform;
    }

    // The xr command: a controller connects ("on"), disconnects ("off") or reports a value.
    public static void Controller(string side, string what, float value)
    {
        InputDeviceCharacteristics characteristics = side == "left" ? InputDeviceCharacteristics.Left
            : side == "right" ? InputDeviceCharacteristics.Right : throw new ArgumentException(side);
        // This is a ref to the static field, so the connect below stores the new device in left or
        // right.
        ref InputDevice device = ref side == "left" ? ref left : ref right;
        // A repeated on or off skips the first two branches and is then excluded by the last
        // condition, so it does nothing.
        if (what == "on" && !device.isValid)
        {
            device = InputDevices.Connect(characteristics | InputDeviceCharacteristics.Controller);
        }
        else if (what == "off" && device.isValid)
        {
            // The field keeps the disconnected device, whose isValid is now false, so a later on
            // connects a new one.
            InputDevices.Disconnect(device);
        }
        else if (what == "trigger" || what == "grip")
        {
            // Values go to the device stored for that side. After off they are still stored, but
            // reading them back fails because reading needs a valid device.
            device.SetFeatureValue(what == "trigger" ? CommonUsages.trigger : CommonUsages.grip, value);
        }
        else if (what != "on" && what != "off")
        {
            // Any other word throws ArgumentException, as an unknown side does above.
            throw new ArgumentException(what);
        }
    }

    static void Tutorial()
    {
        // The board stands 3 ahead at height 1.5, and every page's text starts shown.
        InstructionButton pages = Make("Instructions", null, 0, 1.5f, 3).AddComponent<InstructionButton>();
        Transform board = pages.transform;
        pages.leftButton = Make("LeftArrow", board, -1, 0, 0);
        pages.rightButton = Make("RightArrow", board, 1, 0, 0);
        pages.welcomeText = Label("WelcomeText", board, "Welcome!");
        pages.instruction1 = Label("Instruction1", board, "Grip the putter.");
        pages.instruction2 = Label("Instruction2", board, "Swing through the ball.");
        pages.instruction3 = Label("Instruction3", board, "Follow the ball.");
        pages.instruction4 = Label("Instruction4", board, "Mind the bounds.");
        pages.instruction5 = Label("Instruction5", board, "Walls bounce.");
        pages.instruction6 = Label("Instruction6", board, "Sink the ball.");
        pages.enjoyText = Label("EnjoyText", board, "Enjoy!");
    }

    static void EndScene()
    {
        Scoreboard end = Make("EndCanvas", null).AddComponent<Scoreboard>();
        end.thankyoutext = Label("ThankYouText", end.transform, "Thank you for playing!");
        end.scoreBoard = Make("ScoreBoard", end.transform);
        end.hole1 = Label("Hole1", end.scoreBoard.transform, "");
        end.hole2 = Label("Hole2", end.scoreBoard.transform, "");
        end.hole3 = Label("Hole3", end.scoreBoard.transform, "");
        // The board and its three empty hole labels start hidden, so only the thank-you text
        // shows.
        end.scoreBoard.SetActive(false);
    }
}
