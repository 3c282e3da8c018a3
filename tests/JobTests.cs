/*
 * xUnit tests that each build a fresh Game from arguments, drive it one input line per frame, and
 * check ship positions, report lines, globals and the ships' static shot counts. A new Game resets
 * the engine and globals, so no state leaks between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of the game, through the scene and frames that play/ runs.</summary>
public class JobTests
{
    /// <summary>
    /// Repeats the same line for the given number of frames and joins their reports.
    /// </summary>
    internal static List<string> Run(Game game, string line, int frames) =>
        Enumerable.Range(0, frames).SelectMany(_ => game.Step(line)).ToList();

    /// <summary>A ship by its scene name, before its Start renames it to its team.</summary>
    internal static GameObject Ship(int player) => Engine.scene.First(o => o.name == "p" + player);

    internal static GameObject Named(string name) => Engine.scene.FirstOrDefault(o => o.name == name);

    [Fact]
    public void PlayerOneMovesWithTheKeysAndFires()
    {
        // With p2active=1, player 2 waits for its controller instead of acting as a computer ship.
        // Holding A for 6 frames moves player 1 down from 0.6 at 1.75 units a second, and Q moves
        // it back up: 0.6 − 4 × 1.75 / 60 ≈ 0.483.
        var game = new Game("p2active=1");
        var ship = Ship(1);
        Run(game, "A", 6);
        Assert.Equal("redteam", ship.name);
        Assert.Equal(-3f, ship.transform.position.x);
        Assert.Equal(0.6f - 6 * 1.75f / 60, ship.transform.position.y, 0.001f);
        Run(game, "Q", 2);
        Assert.Equal(0.6f - 4 * 1.75f / 60, ship.transform.position.y, 0.001f);
        // Z is newly pressed in this frame and nothing else is held, so the laser starts at the
        // ship's 0.48.
        Assert.Contains(game.Step("Z"), l => l.EndsWith("+ 1redlaser at (-3.00, 0.48)"));
        Assert.Equal(2, p1script.shotsAvailable);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(2, 1)]
    [InlineData(2, 2)]
    [InlineData(3, 1)]
    [InlineData(4, 2)]
    public void ComputerShipMovesAndFiresByItself(int player, int difficulty)
    {
        // totalPlayers=2 creates all four ships, and with no pN active, ships 2 to 4 run
        // themselves. The first Step runs Start before the starting height is read. 1500 frames
        // are 25 seconds.
        var game = new Game("totalPlayers=2", "cpuDifficulty=" + difficulty);
        var ship = Ship(player);
        game.Step("");
        float start = ship.transform.position.y, moved = 0;
        var said = new List<string>();
        for (int i = 0; i < 1500; i++)
        {
            said.AddRange(game.Step(""));
            moved = System.Math.Max(moved, System.Math.Abs(ship.transform.position.y - start));
        }
        Assert.True(moved > 0.1f);
        Assert.Contains(said, l => l.Contains($"+ {player}"));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ControllerMovesAndFiresShip(int player)
    {
        var game = new Game("totalPlayers=2", $"p{player}active=1");
        var ship = Ship(player);
        // Controllers are numbered from 0, so player 2 uses pad1.
        int pad = player - 1;
        game.Step("");
        float start = ship.transform.position.y;
        Run(game, $"pad{pad}:20", 6);
        Assert.Equal(start - 6 * 1.75f / 60, ship.transform.position.y, 0.001f);
        Run(game, $"pad{pad}:axis=-1", 6);
        Assert.Equal(start, ship.transform.position.y, 0.001f);
        Assert.Contains(game.Step($"pad{pad}:96"), l => l.Contains($"+ {player}"));
    }

    [Fact]
    public void LaserHitsTheOtherTeamForPoints()
    {
        var game = new Game("p2active=1");
        var target = Ship(2);
        // Holding A for 14 frames lowers player 1 to 0.6 − 14 × 1.75 / 60 ≈ 0.19 before it fires.
        Run(game, "A", 14);
        game.Step("Z");
        var said = new List<string>();
        for (int i = 0; i < 100 && globals.p1score == 0; i++)
        {
            said.AddRange(game.Step(""));
        }
        Assert.Contains(said, l => l.Contains("- redlaser at (2."));
        Assert.Contains(said, l => l.Contains("+ 01 at"));
        Assert.Equal(250, globals.p1score);
        Assert.Equal(3, p1script.shotsAvailable);
        Assert.Contains(game.Step(""), l => l.EndsWith("sound explosion"));
        // sharedMaterial is read so that the check does not give the renderer its own copy.
        Assert.Equal("darkcyan", target.GetComponent<Renderer>().sharedMaterial.name);
        Run(game, "", 21);
        Assert.Equal("cyan", target.GetComponent<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void ScorePopupRisesFadesAndGoes()
    {
        // The enemy at height 0.6 is in line with player 1's starting height, so a shot fired at
        // once can reach it.
        var game = new Game("p2active=1", "enemy=0,0.6");
        game.Step("Z");
        GameObject popup = null;
        for (int i = 0; i < 100 && popup == null; i++)
        {
            game.Step("");
            popup = Named("02");
        }
        Assert.NotNull(popup);
        game.Step("");
        float y = popup.transform.position.y, alpha = popup.GetComponent<Renderer>().sharedMaterial.color.a;
        Run(game, "", 30);
        Assert.True(popup.transform.position.y > y);
        Assert.True(popup.GetComponent<Renderer>().sharedMaterial.color.a < alpha - 0.4f);
        // 71 frames after it appears, the popup is still present, and it is gone within 4 more.
        Run(game, "", 40);
        Assert.Contains(popup, Engine.scene);
        Run(game, "", 4);
        Assert.DoesNotContain(popup, Engine.scene);
    }

    [Fact]
    public void StarsDriftLeftAndWrapAround()
    {
        var game = new Game();
        game.Step("");
        var stars = Engine.scene.Where(o => o.name == "star").ToList();
        var before = stars.Select(s => s.transform.position).ToList();
        // 60 frames are one second, and each star moves left by its own scale.x in that time.
        Run(game, "", 60);
        for (int i = 0; i < stars.Count; i++)
        {
            var now = stars[i].transform.position;
            Assert.Equal(before[i].x - stars[i].transform.localScale.x, now.x, 0.001f);
            Assert.InRange(now.y, -9.5f, 9.5f);
        }
        stars[0].transform.position = new Vector3(-18f, 0, 0);
        game.Step("");
        Assert.InRange(stars[0].transform.position.x, 16.9f, 17f);
    }

    [Fact]
    public void TransitionCoversTheScreenSwitchesModeAndClears()
    {
        var game = new Game("p2active=1");
        game.Step("Z");
        game.Step("wipe menu");
        int frames = 1;
        // frames counts the wipe step as 1 and stops at the frame in which gameMode leaves "game".
        for (; globals.gameMode == "game" && frames < 100; frames++)
        {
            Assert.True(GUI.drawn.Count < 16);
            game.Step("");
        }
        Assert.Equal(16, GUI.drawn.Count);
        Assert.InRange(frames, 28, 34);
        game.Step("");
        Assert.DoesNotContain(Engine.scene, o => o.name.EndsWith("team") || o.name.EndsWith("laser"));
        Assert.Equal(2, p1script.shotsAvailable);
        Run(game, "", 34);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void SoundIsPlayedOnce()
    {
        var game = new Game("p2active=1");
        // The laser sound is told in the frame it is fired and not in the next one.
        Assert.Contains("frame 1: sound laser", game.Step("Z"));
        Assert.DoesNotContain(game.Step(""), l => l.Contains("sound"));
    }
}
