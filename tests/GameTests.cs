/*
 * Runs the whole program through Program.Main, with Console input replaced by a string of commands
 * and the output captured, then checks the printed object lines. Lines collects one object's lines
 * in print order; index 0 is the printout after "start". At reads a number from one of those
 * lines. xUnit builds a new instance for each test, so the constructor empties the static
 * PlayerPrefs and no saved highscores leak from one test into the next; within one test they carry
 * over between Run calls.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    public GameTests(){
        PlayerPrefs.DeleteAll();
    }

    static string Run(string commands){
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(commands));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    static string[] Lines(string output, string name) => Array.FindAll(output.Split('\n'), l => l.StartsWith(name + " ("));

    /// <summary>
    /// Word 1 is x and word 2 is y, so "Player (-7.66, 0.00) " gives -7.66 and 0.00 once the
    /// brackets and comma are trimmed; on a Time line, word 3 is its text.
    /// </summary>
    static float At(string line, int word) => float.Parse(line.Split(' ')[word].Trim('(', ',', ')'));

    [Fact]
    public void HighscoreKeepsTheFiveFastestInOrder(){
        // Six times go in, so 60 drops out and the other five must end up sorted under keys 1 to
        // 5.
        foreach (int time in new[] { 30, 10, 60, 20, 50, 40 }) HighscoreEntry.insertScore("p" + time, time);
        for (int i = 1; i <= 5; i++){
            Assert.Equal(i * 10, PlayerPrefs.GetFloat("highscore_f_" + i, -1));
            Assert.Equal("p" + i * 10, PlayerPrefs.GetString("highscore_s_" + i, ""));
        }
    }

    [Fact]
    public void MenuListsSeededScoresAndStartOpensGame(){
        string output = Run("start\n");
        Assert.Contains("Highscore\n\n18.62 - Robin\n30.13 - Kim\n", output);
        Assert.Contains("Player (-7.66, 0.00)", output);
    }

    [Fact]
    public void ClockCountsAndStopsAtGoal(){
        string output = Run("start\nd 30\nd 170\n- 30\n");
        string[] time = Lines(output, "Time");
        // time[0] is printed after start, and the clock has risen by time[1]; equal time[2] and
        // time[3] mean it stopped once the d 170 step reached the goal.
        Assert.True(At(time[1], 3) > At(time[0], 3) && time[2] == time[3]);
        Assert.Contains("You needed " + time[3].Split(' ')[3] + " seconds", output);
    }

    [Fact]
    public void PlayerRunsJumpsOnceAndRespawns(){
        Func<bool> flipped = () => SceneManager.objects.Find(o => o.name == "Player").GetComponent<SpriteRenderer>().flipX;
        Run("start\na 10\n");
        Assert.True(flipped());
        Run("start\na 10\nd 10\n");
        Assert.False(flipped());
        string[] player = Lines(Run("start\nj 10\nj 10\n"), "Player");
        Assert.True(At(player[1], 2) > 0.5f);
        // The second j adds nothing: the last position equals that of a run whose second step
        // presses no key.
        Assert.Equal(player[2], Lines(Run("start\nj 10\n- 10\n"), "Player")[2]);
        player = Lines(Run("start\na 60\n- 60\n"), "Player");
        Assert.True(At(player[1], 2) < -1 && player[2] == "Player (-7.66, 0.00) ");
    }

    [Fact]
    public void CoinStaysWhileItsSoundPlays(){
        // The coin is printed after start and after d 40, and is gone after the next 30 frames.
        Assert.Equal(2, Lines(Run("start\nd 40\n- 30\n"), "Coin").Length);
    }

    [Fact]
    public void EnemyIsKnockedUpFallsThroughAndIsRemoved(){
        string[] enemy = Lines(Run("start\nd 85\n- 60\n- 60\n"), "Enemy");
        Assert.True(enemy.Length == 3 && At(enemy[1], 2) > 0 && At(enemy[2], 2) < -1);
    }

    [Fact]
    public void FinishTakesNoKeysAndSavesNamedTimes(){
        string output = Run("start\nd 170\na 20\nname Ann\nback\n");
        string[] player = Lines(output, "Player");
        Assert.True(At(player[2], 1) > At(player[1], 1));
        string table = "Highscore\n\n" + Lines(output, "Time")[1].Split(' ')[3] + " - Ann\n18.62 - Robin\n30.13 - Kim\n\n";
        Assert.EndsWith(table, output);
        // PlayerPrefs are not cleared between these two runs; with a blank name, the field still
        // shows Ann and the table ends the same.
        output = Run("start\nd 170\nname \nback\n");
        Assert.Contains("Name (0.00, 0.00) Ann", output);
        Assert.EndsWith(table, output);
    }
}
