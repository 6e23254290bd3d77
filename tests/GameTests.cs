// One test for each thing the game does, each through the scene that the start builds and frames as it plays them.
// The scripts keep static state, so the tests run one at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Builds the scene, sends Awake and Start, then plays one frame per string, each string
    /// holding that frame's keys and pin values.
    /// </summary>
    static Game Play(int scene, bool board, params string[] frames)
    {
        var game = Game.Build(scene, board);
        game.Start();
        foreach (var frame in frames) game.Frame(frame);
        return game;
    }

    // Puts the lights apart, where LevelManager's random places could make them touch or block each other.
    static void PlaceLights(Game game, Vector3 red, Vector3 green, Vector3 blue)
    {
        game.redlight.transform.position = red;
        game.greenlight.transform.position = green;
        game.bluelight.transform.position = blue;
    }

    [Fact]
    public void ArrowKeysDriveTheUfoWhileHeld()
    {
        // After one frame holding up, speedForward is .5 and the UFO has moved on from z = -6.
        var game = Play(1, false, "up");
        var ufo = game.player.GetComponent<ufoController>();
        Assert.Equal(.5f, ufo.speedForward);
        Assert.True(game.player.transform.position.z > -6);
        // Releasing one arrow and pressing the other in a single frame switches the speed at once.
        game.Frame("-up down");
        Assert.Equal(-.5f, ufo.speedForward);
        game.Frame("-down right");
        Assert.Equal((0f, .5f), (ufo.speedForward, ufo.speedSideways));
        Assert.True(game.player.transform.position.x > 0);
        game.Frame("-right left");
        Assert.Equal(-.5f, ufo.speedSideways);
        game.Frame("-left");
        Assert.Equal(0f, ufo.speedSideways);

        // Turned to face +x, "up" drives it along +x.
        game = Play(1, false);
        // The nested initializer sets the position on the get-only transform. East has no
        // collider, so it takes no part in raycasts or collisions; lying at +1 on x from the UFO,
        // it makes LookAt face +x.
        var east = new GameObject("East") { transform = { position = new Vector3(1, 0, -6) } };
        game.player.transform.LookAt(east.transform);
        game.Frame("up");
        Assert.True(game.player.transform.position.x > 0);
        // z unchanged to three decimals: moving along the new forward has no part on z.
        Assert.Equal(-6f, game.player.transform.position.z, 3);
    }

    [Fact]
    public void TheBoardsJoystickDrivesTheUfoInsteadOfTheKeys()
    {
        // The expected speeds fit (value - 512) / 512: (1023 - 512) / 512 = 511/512 forward, (0 -
        // 512) / 512 = -1 sideways.
        var game = Play(1, true, "A0=1023 A1=0");
        var ufo = game.player.GetComponent<ufoController>();
        Assert.Equal((511f / 512, -1f), (ufo.speedForward, ufo.speedSideways));
        // A centred joystick gives zero, and the held up key changes nothing while the board is
        // attached.
        game.Frame("A0=512 A1=512 up");
        Assert.Equal((0f, 0f), (ufo.speedForward, ufo.speedSideways));
    }

    [Fact]
    public void KeysMixTheColourByTenthsBetweenZeroAndOne()
    {
        // A repeat needs a release and press in one frame ("-1 1") to be a new key-down. "1" twice
        // gives r .2, "2" raises g and "w" lowers it, and "3" twice then "e" once leaves b at .1.
        var game = Play(1, false, "1", "-1 1", "-1 2", "-2 w", "-w w", "-w 3", "-3 3", "-3 e");
        var mixer = game.player.GetComponent<colorScript>();
        Assert.Equal(.2f, mixer.r, 4);
        Assert.Equal(0f, mixer.g); // lowered twice from 0.1, held at 0
        Assert.Equal(.1f, mixer.b, 4);
        // Ten more raises from .2 would reach 1.2; the mixer stops at 1.
        for (int i = 0; i < 10; i++)
        {
            game.Frame("-1");
            game.Frame("1");
        }
        Assert.Equal(1f, mixer.r);
    }

    [Fact]
    public void TheBoardsKnobsSetTheColour()
    {
        // The expected values fit value / 1023: 1023 gives 1, 0 gives 0, 341 gives 1/3, and the
        // pressed key 1 does not change them.
        var game = Play(1, true, "A2=1023 A3=0 A4=341 1");
        var mixer = game.player.GetComponent<colorScript>();
        Assert.Equal((1f, 0f), (mixer.r, mixer.g));
        Assert.Equal(1 / 3f, mixer.b, 4);
    }

    [Fact]
    public void TouchingALightPaintsItsChannelOfTheCrystal()
    {
        // The mix painted below is (.2, .1, 0).
        var game = Play(1, false, "1", "-1 1", "-1 2");
        // Ten units apart, so the UFO sitting on one light touches only that one.
        PlaceLights(game, new Vector3(-10, 0, 0), new Vector3(0, 0, 0), new Vector3(10, 0, 0));
        game.player.transform.position = game.redlight.transform.position;
        game.Frame("");
        Assert.Equal((new Color(.2f, 0, 0), new Color(.2f, 0, 0)), (Game.Colour(game.redlight), Game.Colour(game.crystal)));
        game.player.transform.position = game.greenlight.transform.position;
        game.Frame("");
        // Green adds .1 to the crystal's green channel and leaves its red at .2.
        Assert.Equal((new Color(0, .1f, 0), new Color(.2f, .1f, 0)), (Game.Colour(game.greenlight), Game.Colour(game.crystal)));
    }

    [Fact]
    public void ACrystalNearTheClueLightsItsIndicatorsAndLeds()
    {
        // The centred joystick keeps the UFO still, so only the colours change between frames.
        var game = Play(1, true, "A0=512 A1=512");
        var check = game.crystal.GetComponent<objColor>();
        game.clue.GetComponent<Renderer>().material.color = new Color(.3f, .6f, .9f);
        // Off from the clue by .04, .04 and .1: within the .05 tolerance on red and green only.
        check.m.color = new Color(.34f, .56f, .8f);
        game.Frame("");
        Assert.Equal((true, true, false), (objColor.redIsFound, objColor.greenIsFound, objColor.blueIsFound));
        Assert.Equal((Color.red, Color.green, Color.gray), (check.fred.color, check.fgreen.color, check.fblue.color));
        // Pins 9, 10 and 11 follow the red, green and blue indicators.
        Assert.Equal((1, 1, 0), (game.arduino.digitalOutput(9), game.arduino.digitalOutput(10), game.arduino.digitalOutput(11)));
        check.ColorFound('x'); // a wrong colour code is only logged
        Assert.Equal((Color.red, Color.green, Color.gray), (check.fred.color, check.fgreen.color, check.fblue.color));
        // Now red is off by .1 and blue matches, so red turns gray with its LED off and blue
        // lights.
        check.m.color = new Color(.2f, .6f, .9f);
        game.Frame("");
        Assert.Equal((Color.gray, Color.blue), (check.fred.color, check.fblue.color));
        Assert.Equal((0, 1), (game.arduino.digitalOutput(9), game.arduino.digitalOutput(11)));
    }

    [Fact]
    public void TheClueIsATenthFromZeroToOneOnEachChannel()
    {
        var game = Play(1, false);
        var seen = new HashSet<float>();
        for (int i = 0; i < 200; i++)
        {
            // Re-sending Start draws a new clue colour; 200 draws are expected to show all eleven
            // tenths from 0 to 1 and no other value.
            game.clue.SendMessage("Start");
            var c = Game.Colour(game.clue);
            seen.UnionWith(new[] { c.r, c.g, c.b });
        }
        Assert.Equal(Enumerable.Range(0, 11).Select(i => i / 10f).ToHashSet(), seen);
    }

    [Fact]
    public void ALightsRayReachesTheCrystalUnlessSomethingIsInTheWay()
    {
        var game = Play(1, false, "");
        // The blue light at the origin has the green light at (0, 0, 5) between it and the crystal
        // at (0, 0, 10), so its value stays 0; the red ray from (-5, 0, 0) passes the origin about
        // 4.5 units off, clear of blue.
        PlaceLights(game, new Vector3(-5, 0, 0), new Vector3(0, 0, 5), new Vector3(0, 0, 0));
        game.Frame("");
        Assert.Equal((.5f, .5f, 0f), (game.redlight.GetComponent<redScript>().redVal,
            game.greenlight.GetComponent<greenScript>().greenVal, game.bluelight.GetComponent<blueScript>().blueVal));
        var line = game.redlight.GetComponent<LineRenderer>();
        // The drawn line runs from the light to the crystal.
        Assert.Equal((game.redlight.transform.position, game.crystal.transform.position), (line.GetPosition(0), line.GetPosition(1)));
    }

    [Fact]
    public void TheLevelPlacesTheLightsScoresAMatchOnceAndEndsAfterThirtySeconds()
    {
        var game = Play(1, false);
        var clue = game.clue.GetComponent<Renderer>().material;
        clue.color = Color.white; // not yet the crystal's black
        game.Frame("");
        foreach (var light in new[] { game.redlight, game.greenlight, game.bluelight })
        {
            var p = light.transform.position;
            Assert.InRange(p.x, -15, 15);
            Assert.InRange(p.z, -3, 5);
        }
        var manager = game.level.GetComponent<LevelManager>();
        // One frame of 0.1 s taken off the 30 s limit.
        Assert.Equal("Time Left: 29.9", manager.timerText.text);
        Assert.Equal("Score: 0", manager.scoreText.text);

        clue.color = Game.Colour(game.crystal);
        game.Frame("");
        game.Frame("");
        // Two frames after the clue matches the score is 1, and one more matching frame leaves it
        // there.
        Assert.Equal("Score: 1", manager.scoreText.text);
        game.Frame("");
        Assert.Equal("Score: 1", manager.scoreText.text);
        clue.color = Color.white;
        // Breaking the match and restoring it scores again.
        game.Frame("");
        clue.color = Game.Colour(game.crystal);
        game.Frame("");
        game.Frame("");
        Assert.Equal("Score: 2", manager.scoreText.text);

        // Seven frames have run, 0.7 s; 280 more make 28.7 s, still inside 30 s.
        for (int i = 0; i < 280; i++) game.Frame("");
        Assert.Null(Application.loadedLevelName);
        // 20 more make 30.7 s: the timer is below zero and LevelManager has asked for gameOver.
        for (int i = 0; i < 20; i++) game.Frame("");
        Assert.Equal("gameOver", Application.loadedLevelName);
        Assert.StartsWith("Time Left: -", manager.timerText.text);
    }

    [Fact]
    public void TheWalkingPlayerMovesMixesAndMatchesWithNoBoard()
    {
        var game = Play(2, false);
        game.clue.GetComponent<Renderer>().material.color = new Color(1, .97f, .5f); // the crystal starts white
        // Speed 5 × 0.1 s moves the player 0.5 from z = -6.
        game.Frame("up 7");
        Assert.Equal(-5.5f, game.player.transform.position.z, 4);
        game.Frame("-up -7 8");
        game.Frame("-8 9 left");
        game.Frame("-left -9 4");
        // Holding left for one frame moves it 0.5 along -x.
        Assert.Equal(-.5f, game.player.transform.position.x, 4);
        var mixer = game.player.GetComponent<colorScript2>();
        Assert.Equal((0f, .1f, .1f), (mixer.r, mixer.g, mixer.b));
        game.Frame("-4 5 6");
        Assert.Equal((0f, 0f), (mixer.g, mixer.b));

        var check = game.crystal.GetComponent<objColor2>();
        // Against the still-white crystal, red and green, off by 0 and .03, are found; blue, off
        // by .5, is not.
        Assert.Equal((true, true, false), (objColor2.redIsFound, objColor2.greenIsFound, objColor2.blueIsFound));
        Assert.Equal((Color.red, Color.green, Color.gray), (check.fred.color, check.fgreen.color, check.fblue.color));
        // Setting the clue to the crystal's white scores once within two frames.
        game.clue.GetComponent<Renderer>().material.color = Color.white;
        game.Frame("");
        game.Frame("");
        Assert.Equal("Score: 1", game.level.GetComponent<LevelManager>().scoreText.text);
    }
}
