// Does the engine's part: builds the level in code, then runs the frames that each typed line asks for.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;

// The starting state is printed once, at t=0.00, before any input is read.
Level.Build();
Level.Print();
// The loop reads until ReadLine gives null at the end of input, so piped lines all run and the
// program then exits. Blank or whitespace-only lines are skipped and run no frames.
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    try
    {
        Level.Feed(line);
        Level.Print();
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException)
    {
        // FormatException comes from a bad frame count or axis value, and ArgumentException from
        // an unknown key name. A word with two '=' signs counts as a key name. Feed parses every
        // word before it runs a frame, so on either error no frames run and nothing is printed.
        Console.WriteLine("expected: <frames> [Key|Axis=value]...");
    }
}

public static class Level
{
    /// <summary>
    /// This is the ground's layer index. Player turns it into the bit mask 1 &lt;&lt; 8 = 256,
    /// which Physics.Raycast tests against each box's layer.
    /// </summary>
    const int groundLayer = 8;

    public static void Build()
    {
        // Clearing the static scene, input and frame count first lets Build run again, as each
        // test does, and start at t=0 with only these objects.
        PlayerLoop.Clear();
        // The ground is 1 high and centred at y=-0.5, so its top is at y=0, where the 1-high boxes
        // placed at y=0.5 sit. It spans x from -25 to 25, which covers both bases at ±15.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(50, 1, 40)).layer = groundLayer;

        // Print finds this object through its GameManager tag.
        var manager = new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
        // Both texts sit on the manager object itself and are read back only through the redText
        // and blueText fields.
        manager.redText = manager.gameObject.AddComponent<TextMeshProUGUI>();
        manager.redText.text = "RED SCORE: 0";
        manager.blueText = manager.gameObject.AddComponent<TextMeshProUGUI>();
        manager.blueText.text = "BLUE SCORE: 0";

        Player(Side.Red, -10, "Horizontal", "Vertical", KeyCode.Space, KeyCode.F);
        Player(Side.Blue, 10, "Horizontal2", "Vertical2", KeyCode.RightShift, KeyCode.Return);

        // Each platform is a 3 by 0.5 by 1 box that starts between its limits: the hover platform
        // at y=4 within 3..6, and the mover at x=5 within 3..7.
        var hover = Box("HoverPlatform", new Vector3(-5, 4, 0), new Vector3(3, 0.5f, 1)).AddComponent<PlatformHover>();
        hover.limitDown = 3;
        hover.limitUp = 6;
        hover.hoverSpeed = 1;
        var mover = Box("MoverPlatform", new Vector3(5, 4, 0), new Vector3(3, 0.5f, 1)).AddComponent<PlatformMover>();
        mover.limitLeft = 3;
        mover.limitRight = 7;
        mover.speed = 2;
        Place("Asteroid", new Vector3(0, 10, 0)).AddComponent<Asteroid_Rotater>().tumble = 45;

        // The two simpler controllers, off the players' line so that players and bullets don't meet them.
        var test = Box("TestBall", new Vector3(0, 0.5f, 6), new Vector3(1, 1, 1)).AddComponent<PlayerController_Test>();
        test.gameObject.AddComponent<Rigidbody>();
        test.speed = 10;
        test.force = 5;
        test.dashForce = 10;
        test.dashWait = 3;
        var ball = Box("MovementBall", new Vector3(0, 0.5f, -6), new Vector3(1, 1, 1)).AddComponent<PlayerMovement>();
        ball.gameObject.AddComponent<Rigidbody>();
        ball.speed = 10;
    }

    /// <summary>
    /// Everything for one side is placed relative to x: the player at x, the flag at 1.2x and the
    /// base at 1.5x. For Red, x=-10 gives a flag at -12 and a base at -15; for Blue these are 12
    /// and 15.
    /// </summary>
    static void Player(Side side, float x, string horizontal, string vertical, KeyCode jump, KeyCode fire)
    {
        var player = Box(side.ToString(), new Vector3(x, 0.5f, 0), new Vector3(1, 1, 1));
        player.tag = "Player";
        var movement = player.AddComponent<movementController>();
        movement.side = side;
        movement.layerMask = 1 << groundLayer;
        movement.horizontalInput = horizontal;
        movement.verticalInput = vertical;
        movement.jumpKey = jump;
        movement.fireKey = fire;

        // The bullet template is made as a prefab, so it stays out of the scene and its Bullet
        // gets no messages. Copies made by Instantiate carry over the side, the gravity setting
        // and the 0.2 box.
        var bullet = new GameObject(side + "Bullet", prefab: true);
        bullet.AddComponent<Bullet>().side = side;
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        player.AddComponent<fireControl>().bullet = bullet;

        Place(side + "Flag", new Vector3(x * 1.2f, 1, 0)).AddComponent<Flag>().side = side;
        Box(side + "Base", new Vector3(x * 1.5f, 1, 0), new Vector3(2, 2, 1)).AddComponent<Base>().side = side;
    }

    /// <summary>
    /// Place gives a bare object at a position, and Box adds a BoxCollider of the given full size
    /// centred on it.
    /// </summary>
    static GameObject Place(string name, Vector3 position)
    {
        var obj = new GameObject(name);
        obj.transform.position = position;
        return obj;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var obj = Place(name, position);
        obj.AddComponent<BoxCollider>().size = size;
        return obj;
    }

    /// <summary>A line is "frames [Key|Axis=value]...": those keys are held and those axes set for that many frames.</summary>
    public static void Feed(string line)
    {
        // Empty entries are dropped, so repeated spaces do no harm. For example, "3 Space
        // Horizontal=-0.5" runs 3 frames with Space held and Horizontal at -0.5.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = int.Parse(words[0]);
        // Clearing first means each line states the whole input. A key or axis not on this line is
        // released, and a line holding only a count runs frames with nothing pressed.
        Input.held.Clear();
        Input.axes.Clear();
        foreach (var word in words[1..])
        {
            var parts = word.Split('=');
            // Axis values use the invariant culture, so the decimal mark is always '.'. Any word
            // without exactly one '=' is parsed as a case-sensitive KeyCode name.
            if (parts.Length == 2) Input.axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            else Input.held.Add(Enum.Parse<KeyCode>(word));
        }
        // A count of zero or less runs no frames, but it still replaces the input state.
        for (int i = 0; i < frames; i++) PlayerLoop.Frame();
    }

    public static void Print()
    {
        // Time.time counts whole 0.02 s frames, so "50" after a fresh build prints t=1.00.
        var manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        Console.WriteLine($"t={Time.time:0.00}  {manager.redText.text}  {manager.blueText.text}");
        foreach (var obj in PlayerLoop.scene)
        {
            // Objects print in the order they entered the scene. That includes bullet copies but
            // never the prefabs.
            var tumble = obj.GetComponent<Asteroid_Rotater>() != null ? " rotation " + obj.transform.eulerAngles : "";
            Console.WriteLine($"  {obj.name} {obj.transform.position}{tumble}");
        }
    }
}
