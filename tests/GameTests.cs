/*
 * Drives the scripts through Program's scene and click handler, then checks the board, texts,
 * layers, sounds, ad line and saved stats. The static constructor makes one game shared by every
 * test; Round lays a chosen position straight into its fields after pressing a start button, and
 * Clicks captures standard output so played sounds and shown ads can be checked. Because the game
 * and the PlayerPrefs file carry over between tests, most checks compare with values read just
 * before acting rather than with fixed counts.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep the first instance of each, so the scene is built once and the tests, in this
// one class, run one after another through it.
public class GameTests
{
    static readonly game g;

    static GameTests()
    {
        Program.BuildScene();
        g = Program.Game;
    }

    /// <summary>
    /// Starts a round with the start button, then lays the cells ("." free, row by row) and the turn.
    /// </summary>
    static void Round(string mode, string cells, int turn)
    {
        Program.Click(mode);
        // The grid, the free-cell list and the counter are cleared first so that each occupied
        // cell can be struck from a full list; for "X........" only [0,0] is filled and the
        // counter ends at 8.
        g.resetArray();
        g.resetTurnsarray();
        g.turnsLeftCounter = 9;
        for (int i = 0; i < 9; i++)
        {
            if (cells[i] != '.')
            {
                // Row-major layout: index 5 lands at row 1, column 2.
                g.myarray[i / 3, i % 3] = cells[i].ToString();
                g.fillTurnsarray(i / 3, i % 3);
            }
        }
        g.playerturn = turn;
    }

    static string Board()
    {
        string cells = "";
        // A foreach over a two-dimensional array runs row by row, so this string reads back in the
        // same order Round lays it.
        foreach (string cell in g.myarray)
            cells += cell == "" ? "." : cell;
        return cells;
    }

    /// <summary>
    /// Clicks the cells in turn and returns what was written to standard output.
    /// </summary>
    static string Clicks(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
            Program.Click(line);
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void StartShowsSavedStats()
    {
        // Saving a value different from the one in memory means the check passes only if Start
        // reloads the stats from the file.
        PlayerPrefs.SetInt("Draws", g.Draws + 5);
        g.SendMessage("Start");
        Assert.Equal(PlayerPrefs.GetInt("Wins").ToString(), g.WinsText.text);
        Assert.Equal(PlayerPrefs.GetInt("Draws").ToString(), g.DrawsText.text);
        Assert.Equal(PlayerPrefs.GetInt("Loses").ToString(), g.LoseText.text);
    }

    [Fact]
    public void StartButtonSetsModeAndStartsRound()
    {
        Program.Click("single");
        Assert.Equal("Singleplayer", g.Mode);
        g.myarray[0, 0] = "X";
        g.GewonnenTextObject.SetActive(true);
        g.NeuButton.SetActive(true);
        g.WeiterButton.SetActive(true);
        // Everything is switched on by hand so the "multi" click has to turn each of them off
        // again.
        g.blockLayer.SetActive(true);
        Program.Click("multi");
        Assert.Equal("Multiplayer", g.Mode);
        Assert.Equal(".........", Board());
        Assert.Equal("Player " + g.playerturn, g.TurnText.text);
        Assert.False(g.GewonnenTextObject.activeSelf || g.NeuButton.activeSelf || g.WeiterButton.activeSelf);
        Assert.False(g.blockLayer.activeSelf);
    }

    [Fact]
    public void MultiplayerWinCoversBoardAndPlaysWinSound()
    {
        Round("multi", ".........", 1);
        Clicks("0 0");
        Assert.Equal("Turn: Player 2", g.TurnText.text);
        // The repeated "0 0" hits a taken cell; the board and turn must still match a single X,
        // then O lands at [1,0].
        Clicks("0 0", "1 0");
        Assert.Equal("X..O.....", Board());
        Assert.Equal("Turn: Player 1", g.TurnText.text);
        // X completes row 0 at "0 2"; the later "2 2" hits the covered board, so no mark is added.
        string output = Clicks("0 1", "1 1", "0 2", "2 2");
        Assert.Equal("XXXOO....", Board());
        Assert.Equal("Spieler 1 hat gewonnen", g.GewonnenText.text);
        Assert.True(g.NeuButton.activeSelf && g.blockLayer.activeSelf);
        Assert.Contains("(sound: win)", output);
    }

    [Fact]
    public void MultiplayerFullBoardIsDrawAndPlaysFailSound()
    {
        // Filling [2,2] completes the board with no line: rows XOX, XOO, OXX.
        Round("multi", "XOXXOOOX.", 1);
        string output = Clicks("2 2");
        Assert.Equal("Draw!", g.GewonnenText.text);
        Assert.True(g.GewonnenTextObject.activeSelf && g.NeuButton.activeSelf);
        Assert.Contains("(sound: fail)", output);
    }

    [Fact]
    public void SecondFinishedRoundShowsInterstitial()
    {
        // Zeroing the counter makes the result independent of the earlier finished rounds.
        g.counterAds = 0;
        Round("multi", "XX.OO....", 1);
        Assert.DoesNotContain("interstitial", Clicks("0 2"));
        Round("multi", "XX.OO....", 1);
        Assert.Single(Clicks("0 2").Split('\n'), line => line.Contains("interstitial"));
    }

    [Fact]
    public void ComputerAnswersEachMoveAndBlocksPlayersLine()
    {
        Round("single", ".........", 1);
        Clicks("1 1");
        // Splitting on 'O' yields one more piece than there are O marks, so this counts exactly
        // one computer move.
        Assert.Equal(1, Board().Split('O').Length - 1);
        Assert.Equal("Turn: Player 1", g.TurnText.text);
        Round("single", "X........", 1);
        // With X at [0,0] and [0,1], the only block is [0,2].
        string output = Clicks("0 1");
        Assert.Equal("XXO......", Board());
        Assert.Contains("(sound: click)", output);
    }

    [Fact]
    public void SingleplayerWinAddsPointsAndWeiterKeepsThem()
    {
        int wins = g.Wins;
        Round("single", "XX.OO....", 1);
        int points = g.Points;
        Clicks("0 2");
        Assert.Equal("Player 1 wins", g.GewonnenText.text);
        Assert.Equal(points + 100, g.Points);
        Assert.Equal(wins + 1, PlayerPrefs.GetInt("Wins"));
        Assert.Equal((wins + 1).ToString(), g.WinsText.text);
        Clicks("weiter");
        Assert.Equal(points + 100, g.Points);
        Assert.False(g.WeiterButton.activeSelf);
    }

    [Fact]
    public void SingleplayerDrawAddsThirtyPoints()
    {
        int draws = g.Draws;
        Round("single", "XOXXOOOX.", 1);
        int points = g.Points;
        Clicks("2 2");
        Assert.Equal("Draw!", g.GewonnenText.text);
        Assert.Equal(points + 30, g.Points);
        Assert.Equal(draws + 1, PlayerPrefs.GetInt("Draws"));
        Assert.True(g.WeiterButton.activeSelf);
    }

    [Fact]
    public void ComputerCompletesOwnLineAndLossKeepsBoardCovered()
    {
        int loses = g.Loses;
        Round("single", "OO.X.....", 1);
        g.NewRecordLayer.SetActive(false);
        // Equal points and highscore must not count as a new record.
        g.Highscore = g.Points;
        Clicks("1 1");
        Assert.Equal("OOOXX....", Board());
        Assert.Equal("Player 2 wins", g.GewonnenText.text);
        Assert.Equal(loses + 1, PlayerPrefs.GetInt("Loses"));
        Assert.False(g.NewRecordLayer.activeSelf);
        // After the loss the board is covered, so this click leaves board and loss count
        // unchanged.
        Clicks("2 2");
        Assert.Equal("OOOXX....", Board());
        Assert.Equal(loses + 1, g.Loses);
    }

    [Fact]
    public void LossAboveHighscoreSavesRecordAndNeuResetsPoints()
    {
        Round("single", "OO.X.....", 1);
        g.NewRecordLayer.SetActive(false);
        g.Points = 500;
        // Points one above the highscore make the loss save 500 as the new record.
        g.Highscore = 499;
        Clicks("1 1");
        Assert.Equal(500, PlayerPrefs.GetInt("Highscore"));
        Assert.True(g.NewRecordLayer.activeSelf);
        Clicks("ok", "neu");
        Assert.False(g.NewRecordLayer.activeSelf);
        Assert.Equal(0, g.Points);
        Assert.Equal("0 Points", g.PointsText.text);
    }

    [Theory]
    [InlineData("...OOO...", true)]
    [InlineData(".X..X..X.", true)]
    [InlineData("O...O...O", true)]
    [InlineData("..X.X.X..", true)]
    public void CheckIfWinFindsRowsColumnsAndDiagonals(string cells, bool win)
    {
        Round("multi", cells, 1);
        Assert.Equal(win, g.checkIfWin());
    }

    [Fact]
    public void FillTurnsarrayKeepsFreeCellsPacked()
    {
        g.resetTurnsarray();
        g.turnsLeftCounter = 9;
        g.fillTurnsarray(1, 1);
        g.fillTurnsarray(0, 0);
        // Cells are coded row digit then column digit; after striking "11" and "00" the seven free
        // cells stay in order at the front.
        Assert.Equal(new[] { "01", "02", "10", "12", "20", "21", "22" }, g.turnsarray[..7]);
        Assert.Equal(7, g.turnsLeftCounter);
    }
}
