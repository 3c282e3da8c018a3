/*
 * Checks game rules by building a Game from key=value settings, stepping it one frame at a time
 * with key or pad strings, and asserting on the lines each step returns and on shared score and
 * shot counters. Lines containing "+ name" and "- name" are matched as objects appearing and
 * leaving. Helpers such as Ship and Run are used unqualified here.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Theory]
    [InlineData(0, "Q")]
    [InlineData(0, "A")]
    [InlineData(1, "Q")]
    [InlineData(1, "A")]
    public void ShipStopsAtTheEdgeOrWrapsAround(int loopMovement, string key)
    {
        var game = new Game("p2active=1", "loopMovement=" + loopMovement);
        var ship = Ship(1);
        // way is 1 for Q and -1 for A, so the product below is negative only when the ship moved
        // against its key.
        float way = key == "Q" ? 1 : -1;
        bool wrapped = false;
        for (int i = 0; i < 120; i++)
        {
            float before = ship.transform.position.y;
            game.Step(key);
            Assert.InRange(ship.transform.position.y, -1.75f, 1.75f);
            // The band from -1.75 to 1.75 is 3.5 wide, so a jump of more than 3 against the key
            // can only be a wrap to the far edge.
            wrapped |= (ship.transform.position.y - before) * way < -3;
        }
        Assert.Equal(loopMovement == 1, wrapped);
        if (loopMovement == 0)
        {
            // Without looping, 120 steps leave the ship pinned at 1.75 for Q or -1.75 for A.
            Assert.Equal(1.75f * way, ship.transform.position.y);
        }
    }

    [Fact]
    public void ShotBudgetComesFromShotLimitAndRunsOut()
    {
        var game = new Game("p2active=1", "shotLimit=1");
        // Eight rounds of a fire step followed by an empty step, sixteen steps in all.
        var said = Enumerable.Range(0, 8).SelectMany(_ => game.Step("Z").Concat(game.Step(""))).ToList();
        // With shotLimit=1 the test expects six lasers from eight presses, after which no shots
        // remain.
        Assert.Equal(6, said.Count(l => l.Contains("+ 1redlaser")));
        Assert.Equal(0, p1script.shotsAvailable);
    }

    [Fact]
    public void ShotComesBackWhenItsLaserCancelsOrLeaves()
    {
        var game = new Game("p2active=1");
        // Holds pad1:19 for 14 steps before firing with pad1:96.
        Run(game, "pad1:19", 14);
        game.Step("Z pad1:96");
        var said = Run(game, "", 60);
        Assert.Contains(said, l => l.EndsWith("sound hit"));
        // After the hit sound both sides are back to 3 shots and neither has scored.
        Assert.Equal((3, 3, 0, 0), (p1script.shotsAvailable, p2Script.shotsAvailable, globals.p1score, globals.p2score));

        game = new Game("p2active=1");
        game.Step("Z");
        said = Run(game, "", 110);
        // A lone laser that leaves near x=4 also gives player one's shot back.
        Assert.Contains(said, l => l.Contains("- redlaser at (4."));
        Assert.Equal(3, p1script.shotsAvailable);
    }

    [Fact]
    public void TeamScoreGoesByTheLaserColourWhoeverFired()
    {
        var game = new Game("p1team=1", "p2team=0", "p2active=1");
        var ship = Ship(1);
        Run(game, "pad1:19", 14);
        game.Step("pad1:96");
        // Stops as soon as player one scores, or after at most 100 steps.
        for (int i = 0; i < 100 && globals.p1score == 0; i++)
        {
            game.Step("");
        }
        game.Step("");
        // With p1team=1, the 250 points land on p1score, and player two has its shot back.
        Assert.Equal((250, 0, 3), (globals.p1score, globals.p2score, p2Script.shotsAvailable));
        Assert.Equal((3f, "darkcyan"), (ship.transform.position.x, ship.GetComponent<Renderer>().sharedMaterial.name));

        game.Step("Z");
        for (int i = 0; i < 100 && globals.p2score == 0; i++)
        {
            game.Step("");
        }
        Assert.Equal((250, 250), (globals.p1score, globals.p2score));
        Assert.NotNull(Named("11"));
        game.Step("");
        Assert.Equal("darkred", Ship2().GetComponent<Renderer>().sharedMaterial.name);

        // Finds the scene object that has a p2Script component.
        static GameObject Ship2() => Engine.scene.First(o => o.GetComponent<p2Script>() != null);
    }

    [Theory]
    [InlineData(0, "A", "enemy=-3,0", "03")]
    [InlineData(1, "A", "enemy=3,0", "13")]
    public void RammingAnEnemyCostsTheShipsTeam(int team, string key, string enemy, string popup)
    {
        // team and 1 - team always put the two players on opposite teams.
        var game = new Game("p2active=1", "p1team=" + team, "p2team=" + (1 - team), enemy);
        var said = Run(game, key, 20);
        Assert.Contains(said, l => l.Contains("- enemy"));
        Assert.Contains(said, l => l.Contains($"+ {popup} at"));
        // The 75-point penalty goes only to the score of the rammer's team.
        Assert.Equal(team == 0 ? (-75, 0) : (0, -75), (globals.p1score, globals.p2score));
    }

    [Theory]
    [InlineData("01", 1, 0, "plus250")]
    [InlineData("12", 0, 1, "plus50")]
    [InlineData("03", 1, 0, "minus75")]
    public void PopupNameChoosesColourAndTexture(string name, float red, float green, string texture)
    {
        var game = new Game("p2active=1");
        // Spawns a popup from player one's showScore object; the next step styles it by its name,
        // e.g. "01" gives red with plus250.
        var popup = (GameObject)UnityEngine.Object.Instantiate(Ship(1).GetComponent<p1script>().showScore, new Vector3(0, 0, 0), Quaternion.identity);
        popup.name = name;
        game.Step("");
        var material = popup.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal((red, green, texture), (material.color.r, material.color.g, material.mainTexture.name));
    }

    [Theory]
    [InlineData(2, "enemy=0,0.2")]
    [InlineData(3, "enemy=0,-0.2")]
    [InlineData(4, "enemy=0,-0.6")]
    public void HardComputerFiresAtAnEnemyLevelWithIt(int player, string enemy)
    {
        var game = new Game("totalPlayers=2", "cpuDifficulty=2", enemy);
        // The enemy's height is read before the step because the step is expected to lower it by
        // 2.
        float height = globals.enemyPosns[0];
        Assert.Contains(game.Step(""), l => l.Contains($"+ {player}"));
        Assert.Equal(height - 2, globals.enemyPosns[0]);
    }

    [Fact]
    public void StarsTakeAllEightColours()
    {
        // Builds 25 fresh games because one game may not show all eight colours.
        var colours = Enumerable.Range(0, 25).SelectMany(_ =>
        {
            new Game().Step("");
            return Engine.scene.Where(o => o.name == "star").Select(o => o.GetComponent<Renderer>().sharedMaterial.color);
        });
        Assert.Equal(8, colours.Distinct().Count());
    }

    [Fact]
    public void UnknownOrBadArgumentIsRefused()
    {
        // Both an unknown key and a non-numeric value are refused.
        Assert.Throws<ArgumentException>(() => new Game("bogus=1"));
        Assert.Throws<ArgumentException>(() => new Game("p1team=red"));
    }
}
