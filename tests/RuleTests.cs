/*
 * Checks the rules beneath the features. After Play.StartGame has built a seeded game, most tests
 * rewrite teams and dice so each case is set up exactly, then call GameBoard methods directly or
 * wait for MainLoop to react. Some tests build separate GameBoard instances that are never shown,
 * and one draws on a small hand-made texture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on: refill, attack, dice cap, colours, the map, the end of the game,
/// clicks on the map, the flood fills and chained computer attacks.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CalcRefillDiceCountsTheLargestConnectedGroupNotTheRegions()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        Region[] regions = board.GetRegionList();
        // The whole map goes to team 1 first, so team 0 holds only the regions set below.
        Array.ForEach(regions, region => region.SetTeamId(1));
        Region first = regions[0], second = first.GetNeighbors()[0];
        // apart touches neither first nor second, so team 0 ends up with a group of two plus a
        // lone region.
        Region apart = regions.First(region => region != first && region != second && !first.GetNeighbors().Contains(region) && !second.GetNeighbors().Contains(region));
        first.SetTeamId(0);
        second.SetTeamId(0);
        apart.SetTeamId(0);
        // The result is 2, the size of the largest connected group, not the 3 regions team 0 owns.
        Assert.Equal(2, board.CalcRefillDice(0));
    }

    [Fact]
    public void AttackRefusesOneDieStrangersAndOwnRegionsAndResolvesTheRoll()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        Region attacker = board.GetTeamRegions(0).First(region => region.GetNeighbors().Any(n => n.GetTeamId() == 1));
        Region defender = attacker.GetNeighbors().First(n => n.GetTeamId() == 1);
        Region stranger = board.GetTeamRegions(1).First(region => !attacker.GetNeighbors().Contains(region));
        Region own = board.GetTeamRegions(0).First(region => region != attacker);
        attacker.SetNumDice(1);
        defender.SetNumDice(1);
        // A region with one die cannot attack, and nothing changes.
        Assert.False(board.Attack(attacker, defender));
        Assert.Equal((0, 1, 1), (attacker.GetTeamId(), defender.GetTeamId(), attacker.GetNumDice()));
        attacker.SetNumDice(8);
        // Attacks on a region that is not a neighbour, and on the attacker's own region, are both
        // refused. The dice stay at 8.
        Assert.False(board.Attack(attacker, stranger));
        Assert.False(board.Attack(attacker, own));
        Assert.Equal(8, attacker.GetNumDice());
        // Eight dice always beat one: all but one die move into the captured region, in the attacker's colour.
        Assert.True(board.Attack(attacker, defender));
        Assert.Equal((1, 0, 7), (attacker.GetNumDice(), defender.GetTeamId(), defender.GetNumDice()));
        var texture = (Texture2D)Play.Get<MeshRenderer>("Quad").material.mainTexture;
        csDelaunay.Site site = board.GetRegionToSiteMap()[defender.GetRegionId()];
        // The captured region is repainted in team 0's colour.
        Assert.Equal((Color32)board.GetPlayerColors()[0], Play.Pixel(texture, site.x, site.y));
        // Two dice against eight: a lost attack leaves the attacker one die and the defender as it was.
        Region loser = board.GetTeamRegions(0).First(region => region != defender && region.GetNeighbors().Any(n => n.GetTeamId() == 1));
        Region holder = loser.GetNeighbors().First(n => n.GetTeamId() == 1);
        // Two dice (at most 12) can still beat eight (at least 8), so the setup is reset and the
        // attack repeated until one fails.
        do
        {
            loser.SetNumDice(2);
            // A win would have captured holder, so it is given back to team 1 with 8 dice before
            // each try.
            holder.SetTeamId(1);
            holder.SetNumDice(8);
        }
        while (board.Attack(loser, holder));
        Assert.Equal((1, 1, 8), (loser.GetNumDice(), holder.GetTeamId(), holder.GetNumDice()));
    }

    [Fact]
    public void TheRefillStopsAtEightDicePerRegionAndDropsTheRest()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        // Team 0 holds all but one region: a refill of many dice, room for one.
        Array.ForEach(board.GetRegionList(), region => region.SetTeamId(0));
        // Region 0 goes to team 1, so team 0 keeps one large connected group and a refill of many
        // dice.
        board.GetRegionList()[0].SetTeamId(1);
        List<Region> own = board.GetTeamRegions(0);
        own.ForEach(region => region.SetNumDice(8));
        // Only own[0] has room, and for just one die.
        own[0].SetNumDice(7);
        Assert.True(board.CalcRefillDice(0) > 1);
        Play.Do("press EndTurnButton2");
        Play.Do("wait 1");
        // Dice beyond the cap of 8 are dropped, and the turn still passes on.
        Assert.All(own, region => Assert.Equal(8, region.GetNumDice()));
        Assert.Equal(1, board.GetCurrentPlayer());
    }

    [Fact]
    public void TheComputerAttacksOnlyWithAtLeastTheDefendersDice()
    {
        Play.StartGame(2, 1);
        GameBoard board = Play.Board;
        int human = Play.Loop.PlayerTeams[0];
        Play.Until(() => Play.Get<Button>("EndTurnButton2").interactable);
        // The computer's 7 dice face the human's 8 everywhere.
        Array.ForEach(board.GetRegionList(), region => region.SetNumDice(region.GetTeamId() == human ? 8 : 7));
        int humanRegions = board.GetTeamRegions(human).Count;
        Play.Do("press EndTurnButton2");
        Play.Until(() => board.GetCurrentPlayer() != human);
        Play.Until(() => board.GetCurrentPlayer() == human);
        // The human lost no regions, so the computer never attacked with fewer dice than the
        // defender.
        Assert.Equal(humanRegions, board.GetTeamRegions(human).Count);
    }

    [Fact]
    public void AChosenColourMovesIntoAnActiveSlotAndShufflingKeepsColourPairs()
    {
        // Menu is called first so the engine is running before boards are built.
        Play.Menu();
        // ShuffleColors is random, so the checks are repeated over 20 boards.
        for (int i = 0; i < 20; i++)
        {
            // Three players means slots 0 to 2 are active.
            var board = new GameBoard(3);
            Color[] colors = board.GetPlayerColors(), diceColors = board.GetPlayerDiceColors();
            // A colour that is already in an active slot returns that slot.
            Assert.Equal(1, board.AssignPlayerTeamByColor(colors[1]));
            (Color chosen, Color chosenDice) = (colors[7], diceColors[7]);
            // colors[7] lies outside the active slots, so it is moved into a free active slot, 0
            // or 2, since 1 is taken.
            int team = board.AssignPlayerTeamByColor(chosen);
            Assert.Contains(team, new[] { 0, 2 });
            // The arrays were fetched before the call and are expected to change in place, with
            // the dice colour moving along with its colour.
            Assert.Equal((chosen, chosenDice), (colors[team], diceColors[team]));
            Dictionary<Color, Color> pairs = colors.Zip(diceColors).ToDictionary(pair => pair.First, pair => pair.Second);
            board.ShuffleColors();
            // All 8 colours are still distinct after the shuffle, and each keeps its dice colour.
            Assert.Equal(8, colors.Distinct().Count());
            Assert.All(Enumerable.Range(0, 8), k => Assert.Equal(pairs[colors[k]], diceColors[k]));
        }
    }

    [Fact]
    public void CreateMapBuildsOneConnectedMapOfTheTablesSizeWithEqualDice()
    {
        Play.StartGame(2, 2);
        // Indexed by player count; entries 0 and 1 are never read.
        int[] regionsPerPlayerCount = { 0, 0, 32, 33, 32, 30, 30, 35, 32 };
        for (int players = 2; players <= 8; players++)
        {
            var board = new GameBoard(players);
            board.CreateMap();
            Region[] regions = board.GetRegionList();
            Assert.Equal(regionsPerPlayerCount[players], regions.Length);
            // Every neighbour link must go both ways.
            Assert.All(regions, region => Assert.All(region.GetNeighbors(), n => Assert.Contains(region, n.GetNeighbors())));
            var reached = new HashSet<Region> { regions[0] };
            var queue = new Queue<Region>(reached);
            while (queue.Count > 0)
            {
                // Where(reached.Add) marks each region and filters it in one step: Add returns
                // false for a region already reached, so none is queued twice.
                foreach (Region n in queue.Dequeue().GetNeighbors().Where(reached.Add))
                {
                    queue.Enqueue(n);
                }
            }
            // A breadth-first search from region 0 reaches every region, so the map is in one
            // piece.
            Assert.Equal(regions.Length, reached.Count);
            // Every team starts with the same total number of dice.
            Assert.Single(Enumerable.Range(0, players).Select(team => board.GetTeamRegions(team).Sum(region => region.GetNumDice())).Distinct());
        }
    }

    [Fact]
    public void TheLastHumanWithoutRegionsIsDefeatedAndAnEarlierOneDropped()
    {
        Play.StartGame(3, 2);
        GameBoard board = Play.Board;
        List<int> humans = Play.Loop.PlayerTeams;
        // Teams 0, 1 and 2 add up to 3, so subtracting both humans leaves the computer's team.
        int dropped = humans[1], computer = 3 - humans[0] - humans[1];
        board.GetTeamRegions(dropped).ForEach(region => region.SetTeamId(computer));
        Play.Do("wait 0.1");
        // PlayerTeams is changed in place, so the dropped human disappears from this list.
        Assert.Single(humans);
        Assert.False(board.GetDefeat());
        Assert.Null(GameObject.Find("RefillP" + dropped));
        DisplayEndScreenPopup popup = Play.Get<DisplayEndScreenPopup>("EndScreen");
        // Dropping the earlier human plays the defeat sound but does not end the game.
        Assert.Same(popup.DefeatSound, Play.Get<AudioSource>("EndScreen").lastPlayed);
        board.GetTeamRegions(humans[0]).ForEach(region => region.SetTeamId(computer));
        Play.Do("wait 0.1");
        Assert.True(board.GetDefeat());
        Assert.Equal(1f, GameObject.Find("DefeatText").transform.localScale.x);
        Assert.Equal("Defeat!", Play.Get<Text>("DefeatText").text);
    }

    [Fact]
    public void AClickFindsTheRegionUnderItAndOnlyAnOwnRegionOfTwoDiceIsSelected()
    {
        Play.StartGame(2, 2);
        MainLoop loop = Play.Loop;
        List<Region> own = Play.Board.GetTeamRegions(0);
        // An own region with one die can be clicked but not selected.
        own[0].SetNumDice(1);
        Play.Click(own[0]);
        // Clicked is the region under the cursor, whether or not it gets selected.
        Assert.Same(own[0], loop.Clicked);
        Assert.Null(loop.LastRegionClicked);
        own[1].SetNumDice(3);
        Play.Click(own[1]);
        // With three dice the region becomes the selection.
        Assert.Same(own[1], loop.LastRegionClicked);
        // The corner of the screen is in no region: the selection stays.
        Play.Do("click 1 1");
        Assert.Null(loop.Clicked);
        Assert.Same(own[1], loop.LastRegionClicked);
        // A click on a region that is neither the selection nor its neighbour clears the selection
        // and its highlight.
        Play.Click(Play.Board.GetRegionList().First(region => region != own[1] && !own[1].GetNeighbors().Contains(region)));
        Assert.Null(loop.LastRegionClicked);
        Assert.False(own[1].IsHighlighted());
    }

    [Fact]
    public void FloodFillAreaStopsAtOtherColoursAndFloodFillBorderOnlyAtTheBorder()
    {
        Color blue = new Color(0, 0, 1);
        foreach (bool border in new[] { false, true })
        {
            // A 6x3 texture: white left of a black column at x = 3, blue right of it, one blue pixel at (1, 1).
            var texture = new Texture2D(6, 3);
            for (int x = 0; x < 6; x++)
            {
                for (int y = 0; y < 3; y++)
                {
                    // Columns 0 to 2 are white, column 3 is black, and columns 4 and 5 are blue.
                    texture.SetPixel(x, y, x < 3 ? Color.white : x == 3 ? Color.black : blue);
                }
            }
            texture.SetPixel(1, 1, blue);
            if (border)
                texture.FloodFillBorder(0, 0, Color.red, Color.black);
            else
                texture.FloodFillArea(0, 0, Color.red);
            Color[] pixels = texture.GetPixels();
            // Index 1 + 6 is pixel (1, 1). It turns red only with the border fill.
            Assert.Equal(border ? Color.red : blue, pixels[1 + 6]);
            // Index 2 + 12 is pixel (2, 2).
            Assert.Equal(Color.red, pixels[2 + 12]);
            // Neither fill crosses the black column, so pixel (4, 0) stays blue.
            Assert.Equal(Color.black, pixels[3]);
            Assert.Equal(blue, pixels[4]);
        }
    }

    [Fact]
    public void AComputerCaptureAttacksOnFromTheCapturedRegionBeforeTheTurnEnds()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        Region[] regions = board.GetRegionList();
        // The whole map starts as team 0 with one die per region.
        Array.ForEach(regions, region => { region.SetTeamId(0); region.SetNumDice(1); });
        // The attacker's one enemy is the captured region, whose one enemy lies beyond the attacker's reach.
        (Region attacker, Region captured) = regions.SelectMany(a => a.GetNeighbors().Select(n => (a, n)))
            .First(pair => pair.n.GetNeighbors().Any(m => m != pair.a && !pair.a.GetNeighbors().Contains(m)));
        // beyond borders captured but not attacker, so only a second attack from captured can
        // reach it.
        Region beyond = captured.GetNeighbors().First(m => m != attacker && !attacker.GetNeighbors().Contains(m));
        // Every other neighbour of the two regions, the attacker included, goes to team 1. This
        // leaves captured as the attacker's only enemy and beyond as captured's only enemy.
        attacker.GetNeighbors().Concat(captured.GetNeighbors()).Where(n => n != captured && n != beyond).ToList().ForEach(n => n.SetTeamId(1));
        // Eight dice always beat one. The capture leaves 7 dice in captured, which always beat
        // beyond's one die as well.
        attacker.SetNumDice(8);
        board.SetCurrentPlayer(1);
        board.DoAITurn(1);
        // Both regions went to team 1, and then the turn passed to team 0.
        Assert.Equal((1, 1, 0), (captured.GetTeamId(), beyond.GetTeamId(), board.GetCurrentPlayer()));
    }
}
