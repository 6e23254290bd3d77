// The start: does the engine's part. It builds scene 1 (the UFO, with the Arduino) or scene 2 (the
// walking player) in code, wiring the scripts' public fields as the Inspector would, sends Awake and
// Start, then plays one frame of 0.1 s for each line of standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the built scene's objects so that Frame, Report and the tests can reach them after Build
/// returns.
/// </summary>
public class Game
{
    public int scene;
    /// <summary>
    /// Null in scene 2, where Frame's null-conditional call drops analog words and Report leaves
    /// out the LED part.
    /// </summary>
    public Uniduino.Arduino arduino;
    public GameObject player, crystal, clue, redlight, greenlight, bluelight, level;

    /// <summary>
    /// Each call starts a new scene, and Awake and Start are sent separately by Start. The board
    /// flag is read only in scene 1, where it attaches the stub board before any Awake or Start is
    /// sent.
    /// </summary>
    public static Game Build(int scene, bool board)
    {
        // Clears the object list, held keys and recorded level name, so a second Build, as each
        // test makes, sees nothing of the previous game.
        Application.NewScene();
        ufoController.arduinoInit = false; // static state starts afresh, as on entering play mode
        var game = new Game { scene = scene };
        if (scene == 1)
        {
            game.arduino = new GameObject("Arduino").AddComponent<Uniduino.Arduino>();
            if (board) game.arduino.attachBoard();
        }

        // One Material object is shared by the mixer's crystal field, the crystal's renderer and
        // check.m, so a colour written through any of them shows in the others and in Report.
        var crystalMaterial = new Material();
        game.player = new GameObject(scene == 1 ? "UFO" : "Player");
        // 16 units from the crystal at z = 10, far beyond their two 0.5 radii, so they start
        // apart.
        game.player.transform.position = new Vector3(0, 0, -6);
        game.player.AddComponent<Collider>();
        // dynamic lets the same field assignments serve either script class; the names bind at run
        // time, so a misspelled field throws when Build runs instead of failing to compile.
        dynamic mixer, check;
        if (scene == 1)
        {
            game.player.AddComponent<Rigidbody>();
            game.player.AddComponent<ufoController>();
            mixer = game.player.AddComponent<colorScript>();
        }
        else
        {
            game.player.AddComponent<CharacterController>();
            game.player.AddComponent<Movement>().speed = 5;
            mixer = game.player.AddComponent<colorScript2>();
        }
        mixer.crystal = crystalMaterial;

        game.crystal = new GameObject("Crystal") { tag = "obj" };
        game.crystal.transform.position = new Vector3(0, 0, 10);
        game.crystal.AddComponent<Renderer>().material = crystalMaterial;
        game.crystal.AddComponent<Collider>();
        // The parenthesised assignment sets check and its arduino field in one statement; only
        // scene 1 passes the board on.
        if (scene == 1) (check = game.crystal.AddComponent<objColor>()).arduino = game.arduino;
        else check = game.crystal.AddComponent<objColor2>();

        game.clue = new GameObject("Clue");
        // The chained assignment gives the clue's renderer, CreateRandomColor.m and
        // check.clueColor one and the same Material.
        var clueMaterial = game.clue.AddComponent<Renderer>().material = new Material();
        game.clue.AddComponent<CreateRandomColor>().m = clueMaterial;
        check.m = crystalMaterial;
        check.clueColor = clueMaterial;
        check.fred = new Material();
        check.fgreen = new Material();
        check.fblue = new Material();
        // The tests show this tolerance at work: with clue (.3, .6, .9) and crystal (.34, .56,
        // .8), red and green, each off by .04, count as found and blue, off by .1, does not.
        check.error = .05f;

        game.redlight = Light<redScript>("RedLightSource", game.crystal);
        game.greenlight = Light<greenScript>("GreenLightSource", game.crystal);
        game.bluelight = Light<blueScript>("BlueLightSource", game.crystal);

        game.level = new GameObject("LevelManager");
        var manager = game.level.AddComponent<LevelManager>();
        manager.redlight = game.redlight;
        manager.greenlight = game.greenlight;
        manager.bluelight = game.bluelight;
        manager.crystal = game.crystal;
        manager.timerText = new GameObject("TimerText").AddComponent<Text>();
        manager.scoreText = new GameObject("ScoreText").AddComponent<Text>();
        return game;
    }

    /// <summary>
    /// Each light is tagged with its own name; T needs new() because AddComponent creates it, and
    /// the dynamic cast sets target on whichever of the three scripts T is.
    /// </summary>
    static GameObject Light<T>(string tag, GameObject crystal) where T : MonoBehaviour, new()
    {
        var light = new GameObject(tag) { tag = tag };
        light.AddComponent<Renderer>().material = new Material();
        light.AddComponent<Collider>();
        light.AddComponent<LineRenderer>();
        ((dynamic)light.AddComponent<T>()).target = crystal.transform;
        return light;
    }

    /// <summary>
    /// ToList copies the scene first, so an object created while a message runs joins the scene
    /// without breaking the loop and gets messages from the next Send on.
    /// </summary>
    static void Send(string message)
    {
        foreach (var o in GameObject.scene.ToList()) o.SendMessage(message);
    }

    public void Start()
    {
        // Every Awake runs before any Start, in creation order, so in scene 1 the Arduino, made
        // first, sets its global before the other scripts wake.
        Send("Awake");
        Send("Start");
    }

    // One frame: the line's keys pressed (-key released) and analog pins set (A0=800), then Update,
    // FixedUpdate and a physics step.
    public void Frame(string line)
    {
        // "-up" releases up, "A0=800" sets analog pin 0 to 800 (single-digit pins only), and any
        // other word, "A0" included, is pressed as a key. Words run in order, so "-1 1" releases
        // and re-presses 1 in one frame, giving a fresh key-down.
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (word.StartsWith("-")) Input.Release(word.Substring(1));
            else if (word.Length > 3 && word[0] == 'A' && word[2] == '=') arduino?.setAnalogValue(word[1] - '0', int.Parse(word.Substring(3)));
            else Input.Press(word);
        }
        // FixedUpdate also runs once per frame with this 0.1 s, and forces it adds move bodies in
        // the Simulate call just after.
        Time.deltaTime = .1f;
        Send("Update");
        Send("FixedUpdate");
        Physics.Simulate(.1f);
        // Clears the pressed and released sets only after the scripts ran, so GetKeyDown is true
        // for one frame per press.
        Input.EndFrame();
    }

    public string Report()
    {
        var manager = level.GetComponent<LevelManager>();
        // The found flags are static fields, so they carry over from one Build to the next in a
        // process.
        dynamic mixer = scene == 1 ? player.GetComponent<colorScript>() : player.GetComponent<colorScript2>();
        var found = scene == 1
            ? new[] { objColor.redIsFound, objColor.greenIsFound, objColor.blueIsFound }
            : new[] { objColor2.redIsFound, objColor2.greenIsFound, objColor2.blueIsFound };
        // Pins 9, 10 and 11, one per colour channel; empty in scene 2.
        var leds = arduino == null ? "" : $" leds {arduino.digitalOutput(9)} {arduino.digitalOutput(10)} {arduino.digitalOutput(11)} |";
        return $"player {player.transform.position} | mix ({mixer.r:F2}, {mixer.g:F2}, {mixer.b:F2})" +
            $" | crystal {Colour(crystal)} | clue {Colour(clue)} | found {string.Join(" ", found)} |{leds}" +
            $" rays {redlight.GetComponent<redScript>().redVal} {greenlight.GetComponent<greenScript>().greenVal}" +
            $" {bluelight.GetComponent<blueScript>().blueVal} | {manager.timerText.text} | {manager.scoreText.text}";
    }

    /// <summary>
    /// Throws NullReferenceException for an object with no Renderer.
    /// </summary>
    public static Color Colour(GameObject o) => o.GetComponent<Renderer>().material.color;

    public static void Main(string[] args)
    {
        // "2" anywhere in the arguments picks scene 2, otherwise scene 1; "--board" attaches the
        // board.
        var game = Build(args.Contains("2") ? 2 : 1, args.Contains("--board"));
        game.Start();
        string line;
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            game.Frame(line);
            // The light positions are printed once, after the first frame has run.
            if (frame == 1)
                Console.WriteLine($"lights: red {game.redlight.transform.position} green {game.greenlight.transform.position} blue {game.bluelight.transform.position}");
            Console.WriteLine($"frame {frame}: " + game.Report());
            // LoadLevel only records the name, so this loop itself ends the game when a script
            // asks for "gameOver".
            if (Application.loadedLevelName == "gameOver")
            {
                Console.WriteLine("gameOver asked for: the game is over");
                return;
            }
        }
        Console.WriteLine("end of input");
    }
}
