/*
 * Plays each player-facing feature of the dice game through Play. Play.Menu swaps in a fresh log,
 * seeds the random generator with 1 and calls Game.Start, so the map and the rolls come out the
 * same on every run. Each test then sends text commands (press, choose, click, wait, load) and
 * checks scene objects, their components and how often a line appears in the log. Tests that need
 * a running game call Play.StartGame, which picks the dropdown entry for the player count minus
 * two and presses IncreaseHumans once for each human after the first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job the game offers, driven through the host.
/// </summary>
public class JobTests
{
    [Fact]
    public void TheMenuStartsWithSevenPlayersAndOneHumanThatSurviveTheSceneChange()
    {
        Play.Menu();
        PublicVariables settings = Play.Settings;
        Assert.Equal(7, settings.NumberOfPlayers);
        Assert.Equal(new[] { settings.PlayerColors[0] }, settings.HumanColors);
        // Both flags must already be in their waving animator states when the menu opens.
        Assert.Equal("BlueFlagWave", Play.Get<Animator>("BlueFlag").state);
        Assert.Equal("RedFlagWave", Play.Get<Animator>("RedFlag").state);
        // Count reads the log, which Menu has just replaced, so this counts only the banner shown
        // by the menu itself.
        Assert.Equal(1, Play.Count("Banner ad shown: banner"));
        Play.Do("press PlayButton");
        // Assert.Same, not Equal: the PublicVariables instance found after the gameplay scene
        // loads must be the one the menu edited, or the chosen settings would be lost.
        Assert.Same(settings, Play.Settings);
    }

    [Fact]
    public void ThePlayersDropdownSetsThePlayersAndDropsExtraHumans()
    {
        Play.Menu();
        // Entry 2 means 2 + 2 = 4 players, the same offset StartGame uses when it picks players -
        // 2.
        Play.Do("choose PlayersDropdown 2");
        Assert.Equal(4, Play.Settings.NumberOfPlayers);
        // Two presses raise the humans from one to three, all of which fit in four players.
        Play.Do("press IncreaseHumans");
        Play.Do("press IncreaseHumans");
        // Dropping to 2 players must cut the three humans to two and remove the third colour
        // swatch, PlayerColor2.
        Play.Do("choose PlayersDropdown 0");
        Assert.Equal(2, Play.Settings.NumberOfPlayers);
        Assert.Equal(2, Play.Settings.NumberHumanPlayers);
        Assert.Equal(2, Play.Settings.HumanColors.Count);
        Assert.Null(GameObject.Find("PlayerColor2"));
    }

    [Fact]
    public void HumansAreAddedUpToThePlayerCountAndRemovedDownToOne()
    {
        Play.Menu();
        Play.Do("choose PlayersDropdown 0");
        // With only two players the second press finds the humans already at two, so it changes
        // nothing.
        Play.Do("press IncreaseHumans");
        Play.Do("press IncreaseHumans");
        PublicVariables settings = Play.Settings;
        // Humans take the palette's colours in order, so two humans get PlayerColors[0] and [1].
        Assert.Equal(new[] { settings.PlayerColors[0], settings.PlayerColors[1] }, settings.HumanColors);
        // A new swatch is parented under ButtonBG.
        Assert.Same(GameObject.Find("ButtonBG").transform, GameObject.Find("PlayerColor1").transform.parent);
        // The IncreaseHumans button is tinted with the colour of the human just added.
        Assert.Equal(settings.PlayerColors[1], Play.Get<Button>("IncreaseHumans").colors.normalColor);
        Play.Do("press DecreaseHumans");
        // The second press meets the floor of one human and is ignored.
        Play.Do("press DecreaseHumans");
        Assert.Equal(1, settings.NumberHumanPlayers);
        Assert.Equal(new[] { settings.PlayerColors[0] }, settings.HumanColors);
        Assert.Null(GameObject.Find("PlayerColor1"));
    }

    [Fact]
    public void HowToPlayOpensAndCloses()
    {
        Play.Menu();
        Play.Do("press HowToPlayButton");
        // These screens are shown and hidden by scaling them to 1 or 0, not by turning them on and
        // off.
        Assert.Equal(1f, GameObject.Find("HowToPlayScreen").transform.localScale.x);
        Play.Do("press HowToPlayClose");
        Assert.Equal(0f, GameObject.Find("HowToPlayScreen").transform.localScale.x);
    }

    [Fact]
    public void TheMenuMusicMutesAndUnmutesWithItsIcon()
    {
        Play.Menu();
        // One button toggles the music, and its sprite name shows the current state.
        Play.Do("press MuteMusic");
        Assert.True(Play.Get<AudioSource>("MMBackground").mute);
        Assert.Equal("MusicOff", Play.Get<Image>("MuteMusic").sprite.name);
        Play.Do("press MuteMusic");
        Assert.False(Play.Get<AudioSource>("MMBackground").mute);
        Assert.Equal("MusicOn", Play.Get<Image>("MuteMusic").sprite.name);
    }

    [Fact]
    public void FeedbackOpensAMailtoUrlWithTheEscapedSubject()
    {
        Play.Menu();
        TextWriter standardOutput = Console.Out;
        var opened = new StringWriter();
        // The host writes each opened URL to standard output, so it is captured here.
        Console.SetOut(opened);
        Play.Do("press Feedback");
        // Console.Out is put back before the assert, so later tests write to the real console
        // again.
        Console.SetOut(standardOutput);
        // The slash in the subject must be escaped as %2F.
        Assert.Equal("open mailto:feedback@dicegame.example?subject=FEEDBACK%2FSUGGESTION&body=", opened.ToString().Trim());
    }

    [Fact]
    public void PlayLoadsTheGameWithTheChosenPlayersAndHumans()
    {
        Play.StartGame(3, 2);
        Assert.Equal("Gameplay", SceneManager.loadedScene);
        // StartGame(3, 2) chose dropdown entry 1 and pressed IncreaseHumans once.
        Assert.Equal(3, Play.Loop.NumPlayers);
        // PlayerTeams lists each human's team, and mapping those teams to board colours must give
        // back the humans' chosen colours in order.
        Assert.Equal(Play.Settings.HumanColors, Play.Loop.PlayerTeams.Select(team => Play.Board.GetPlayerColors()[team]));
    }

    [Fact]
    public void NarrowScreensMoveTheElements()
    {
        // 1024x768 has a 4:3 ratio, narrower than the default 16:9 at 1280x720.
        Play.Menu(1024, 768);
        // 960 is 1280 × 3/4, the default width at this screen's ratio.
        Assert.Equal(960f, ((RectTransform)GameObject.Find("MMBackground").transform).sizeDelta.y);
        // 960 × 0.82 − 480 = 307.2: 82% of the way up a 960-high canvas, measured from its centre.
        // The last argument is the decimal precision.
        Assert.Equal(960 * 0.82 - 480, GameObject.Find("TitleImage").transform.localPosition.y, 3);
        Play.Do("press PlayButton");
        Assert.Equal(960 * 0.949 - 480, GameObject.Find("PauseButton").transform.localPosition.y, 3);
        // The map quad is scaled 12 by 9, the same 4:3 shape as the screen.
        Assert.Equal(12, GameObject.Find("Quad").transform.localScale.x, 3);
        Assert.Equal(9, GameObject.Find("Quad").transform.localScale.y, 3);
    }

    [Fact]
    public void TheMapIsDealtColouredAndShown()
    {
        Play.StartGame(4, 4);
        GameBoard board = Play.Board;
        var texture = (Texture2D)Play.Get<MeshRenderer>("Quad").material.mainTexture;
        // With four players the map has 32 regions, the figure RuleTests expects for four.
        Assert.Equal(32, board.GetRegionList().Length);
        foreach (Region region in board.GetRegionList())
        {
            csDelaunay.Site site = board.GetRegionToSiteMap()[region.GetRegionId()];
            // Regions are dealt in turn, so region id modulo 4 gives the team; region 6, for
            // example, goes to team 2.
            Assert.Equal(region.GetRegionId() % 4, region.GetTeamId());
            // The pixel at a region's site must already show its team's colour.
            Assert.Equal((Color32)board.GetPlayerColors()[region.GetTeamId()], Play.Pixel(texture, site.x, site.y));
            // Dice labels use a two-digit id, so region 7's label is NumDiceSprite07.
            Assert.NotNull(GameObject.Find("NumDiceSprite" + region.GetRegionId().ToString("00")));
        }
        for (int team = 0; team < 4; team++)
        {
            // Each of the four teams starts with 16 dice in total.
            Assert.Equal(16, board.GetTeamRegions(team).Sum(region => region.GetNumDice()));
            Assert.NotNull(GameObject.Find("RefillP" + team));
        }
        Assert.Equal("YourTurn", Play.Get<AudioSource>("YourTurnBanner").lastPlayed.name);
        Play.Do("wait 0.3");
        // After 0.3 s the turn reminder has faded fully in.
        Assert.Equal(1f, Play.Get<CanvasRenderer>("TurnReminder").GetAlpha());
    }

    [Fact]
    public void AHumanAttackRollsAndLeavesTheAttackerOneDie()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        // Choose a team-0 region that borders team 1, so the attack is legal.
        Region attacker = board.GetTeamRegions(0).First(region => region.GetNeighbors().Any(n => n.GetTeamId() == 1));
        Region defender = attacker.GetNeighbors().First(n => n.GetTeamId() == 1);
        int defenderDice = defender.GetNumDice();
        // Five dice: on a capture, 5 − 1 = 4 dice move into the defender.
        attacker.SetNumDice(5);
        Play.Click(attacker);
        // Selecting the attacker highlights it and each enemy neighbour it can attack.
        Assert.True(attacker.IsHighlighted());
        Assert.All(attacker.GetNeighbors().Where(n => n.GetTeamId() == 1), n => Assert.True(n.IsHighlighted()));
        Play.Click(defender);
        // Three seconds let the roll animation finish before the results are read.
        Play.Do("wait 3");
        string battleText = Play.Get<Text>("BattleText").text;
        Assert.Contains(board.LastAttackTotal.ToString(), battleText);
        Assert.Contains(board.LastDefendTotal.ToString(), battleText);
        Assert.Equal(1, attacker.GetNumDice());
        // Only a strictly higher total captures, so a tie leaves the defender as it was.
        bool captured = board.LastAttackTotal > board.LastDefendTotal;
        Assert.Equal(captured ? 0 : 1, defender.GetTeamId());
        Assert.Equal(captured ? 4 : defenderDice, defender.GetNumDice());
        // During the animations: a second attack, an End Turn press and a click off the map.
        var attacks = board.GetTeamRegions(0).Where(region => region.GetNeighbors().Any(n => n.GetTeamId() == 1))
            .Select(region => (a: region, d: region.GetNeighbors().First(n => n.GetTeamId() == 1))).ToList();
        (Region a1, Region d1) = attacks[0];
        (Region a2, Region d2) = attacks.First(pair => pair.d != d1);
        a1.SetNumDice(8);
        a2.SetNumDice(8);
        // All four regions are clicked one after another while the first battle is still playing.
        Array.ForEach(new[] { a1, d1, a2, d2 }, Play.Click);
        Play.Do("press EndTurnButton2");
        // (1, 1) is the screen corner, which lies in no region.
        Play.Do("click 1 1");
        Play.Do("wait 5");
        Assert.False(Play.Loop.PlayerAttackOngoing);
        Assert.All(new[] { a1, d1, a2, d2 }, region => Assert.False(region.IsHighlighted()));
        // The turn is still team 0's, so the End Turn press during the animations had no effect.
        Assert.Equal(0, board.GetCurrentPlayer());
    }

    [Fact]
    public void EndTurnRefillsTheLargestGroupAndHandsTheTurnOn()
    {
        Play.StartGame(2, 2);
        GameBoard board = Play.Board;
        int dice = board.GetTeamRegions(0).Sum(region => region.GetNumDice());
        // The refill is worked out before the turn ends, from the board as it stands.
        int refill = board.CalcRefillDice(0);
        Play.Do("press EndTurnButton2");
        // A second press during the refill is refused: one refill, one turn on.
        Play.Do("press EndTurnButton2");
        Play.Do("wait 5");
        // The dice went up by exactly one refill, so the second press added nothing.
        Assert.Equal(dice + refill, board.GetTeamRegions(0).Sum(region => region.GetNumDice()));
        // With two humans the turn passes to team 1.
        Assert.Equal(1, board.GetCurrentPlayer());
    }

    [Fact]
    public void TheComputerAttacksThenEndsItsTurn()
    {
        Play.StartGame(2, 1);
        GameBoard board = Play.Board;
        // Two players means teams 0 and 1, so the computer's team is 1 − human.
        int human = Play.Loop.PlayerTeams[0], computer = 1 - human;
        // Waits until the human may act before ending the turn.
        Play.Until(() => Play.Get<Button>("EndTurnButton2").interactable);
        Play.Do("press EndTurnButton2");
        Play.Until(() => board.GetCurrentPlayer() == computer);
        // Before the computer's turn begins: one computer region of 8 dice, all others 1.
        Array.ForEach(board.GetRegionList(), region => region.SetNumDice(1));
        // Eight dice sit on a computer region that borders the human, so it has something to
        // attack.
        board.GetTeamRegions(computer).First(region => region.GetNeighbors().Any(n => n.GetTeamId() == human)).SetNumDice(8);
        int humanRegions = board.GetTeamRegions(human).Count;
        Play.Until(() => board.GetCurrentPlayer() == human);
        // The computer took at least one human region before handing the turn back.
        Assert.True(board.GetTeamRegions(human).Count < humanRegions);
    }

    [Fact]
    public void AnEliminatedPlayerLosesItsRefillButtonAndVictoryShowsTheEndScreen()
    {
        Play.StartGame(2, 2);
        // Giving every region to team 0 eliminates team 1.
        Array.ForEach(Play.Board.GetRegionList(), region => region.SetTeamId(0));
        // One short wait lets the game loop notice the end of the game.
        Play.Do("wait 0.1");
        Assert.True(Play.Board.GetVictory());
        Assert.Null(GameObject.Find("RefillP1"));
        Assert.NotNull(GameObject.Find("RefillP0"));
        Assert.Equal(1f, GameObject.Find("EndScreen").transform.localScale.x);
        Assert.Equal(1f, GameObject.Find("VictoryText").transform.localScale.x);
        Assert.Equal("Victory!", Play.Get<Text>("VictoryText").text);
        // The same AudioSource instance that the popup holds as VictorySound must be the last one
        // played.
        Assert.Same(Play.Get<DisplayEndScreenPopup>("EndScreen").VictorySound, Play.Get<AudioSource>("EndScreen").lastPlayed);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRunsItAgain()
    {
        Play.StartGame(2, 2);
        Play.Do("press PauseButton");
        Assert.Equal(1f, GameObject.Find("PauseMenu").transform.localScale.x);
        // While paused, game time stands still: three seconds pass with a zero frame delta.
        Play.Do("wait 3");
        Assert.Equal(0f, Time.deltaTime);
        // The turn banner's fade waits on game time, so it is still shown.
        Assert.Equal(1f, Play.Get<CanvasRenderer>("YourTurnBanner").GetAlpha());
        Play.Do("press Resume");
        Assert.Equal(0f, GameObject.Find("PauseMenu").transform.localScale.x);
        // Two seconds after resuming, the banner has faded out.
        Play.Do("wait 2");
        Assert.Equal(0f, Play.Get<CanvasRenderer>("YourTurnBanner").GetAlpha());
    }

    [Fact]
    public void MusicAndSoundMuteInTheGame()
    {
        Play.StartGame(2, 2);
        Play.Do("press MuteMusic");
        // In the game scene the music plays from the AudioSource on Canvas.
        Assert.True(Play.Get<AudioSource>("Canvas").mute);
        Assert.Equal("MusicOff", Play.Get<Image>("MuteMusic").sprite.name);
        Play.Do("press MuteSound");
        // Sound muting reaches the effect sources on the map, on the buttons and on the banner.
        Assert.All(new[] { "Quad", "PauseButton", "EndTurnButton2", "Resume", "YourTurnBanner" }, name => Assert.True(Play.Get<AudioSource>(name).mute));
        Assert.Equal("SoundOff", Play.Get<Image>("MuteSound").sprite.name);
    }

    [Fact]
    public void RestartPlayAgainAndMainMenuLoadTheirScenesAfterTheAd()
    {
        Play.StartGame(2, 1);
        MainLoop first = Play.Loop;
        Play.Do("press PauseButton");
        Play.Do("press Restart");
        // Restart from the pause menu builds a new MainLoop.
        Assert.NotSame(first, Play.Loop);
        // Restart shows no video ad; the ad count runs on from Menu for the whole test.
        Assert.Equal(0, Play.Count("Ad shown: video"));
        Lose();
        MainLoop second = Play.Loop;
        Play.Do("press PlayAgain");
        // PlayAgain after a loss shows one video ad before it reloads the game.
        Assert.Equal(1, Play.Count("Ad shown: video"));
        Assert.NotSame(second, Play.Loop);
        Lose();
        Play.Do("press MainMenuButton");
        Assert.Equal(2, Play.Count("Ad shown: video"));
        Assert.Equal("MainMenu", SceneManager.loadedScene);
    }

    /// <summary>
    /// Gives every region to the human's opponent and checks for defeat. This only works in a
    /// two-player game, where teams are 0 and 1.
    /// </summary>
    private static void Lose()
    {
        int human = Play.Loop.PlayerTeams[0];
        Array.ForEach(Play.Board.GetRegionList(), region => region.SetTeamId(1 - human));
        // One short wait lets the loop register the defeat before it is checked.
        Play.Do("wait 0.1");
        Assert.True(Play.Board.GetDefeat());
    }

    [Fact]
    public void TheGameShowsABannerAdEveryTwentySeconds()
    {
        Play.StartGame(2, 2);
        // "Banner ad shown" also matches the menu's banner line, so only the increase is checked.
        int shown = Play.Count("Banner ad shown");
        // At 19.9 seconds no new banner has appeared yet.
        Play.Do("wait 19.9");
        Assert.Equal(shown, Play.Count("Banner ad shown"));
        // 0.2 more seconds take the game past 20 seconds, which brings the first banner.
        Play.Do("wait 0.2");
        Assert.Equal(shown + 1, Play.Count("Banner ad shown"));
        // At 40.1 seconds the second banner has appeared.
        Play.Do("wait 20");
        Assert.Equal(shown + 2, Play.Count("Banner ad shown"));
    }

    [Fact]
    public void TheVoronoiDiagramIsDrawnOntoItsTexture()
    {
        Play.Menu();
        // The diagram scene is loaded straight from the menu.
        Play.Do("load VoronoiDiagram");
        var texture = (Texture2D)Play.Get<MeshRenderer>("VoronoiDiagram").material.mainTexture;
        Assert.Equal((1200, 800), (texture.width, texture.height));
        Color[] pixels = texture.GetPixels();
        // The colour counts are ranges, so small drawing differences still pass.
        Assert.InRange(pixels.Count(pixel => pixel == Color.red), 140, 150);
        Assert.InRange(pixels.Count(pixel => pixel == Color.black), 10000, 100000);
        Assert.True(pixels.Count(pixel => pixel == Color.white) > pixels.Length * 0.9);
    }
}
