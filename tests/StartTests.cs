/*
 * Tests the start screen and the text console. One test checks that stored coins appear on the
 * home panel and that campaign opens the stage map. The other feeds scripted commands to
 * Program.Main and reads what it prints.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartsOnHomePageWithStoredCoinsAndCampaignOpensStageMap()
    {
        Game.SetCoin(120);
        Scene.Build();
        Assert.True(UIManager.ins.homePanel.activeSelf);
        Assert.Equal("120", UIManager.ins.coinText.text);
        Assert.Contains("(Wooden Sword)", Scene.Show());

        Tap("campaign");
        Assert.False(UIManager.ins.homePanel.activeSelf);
        Assert.True(ShowStage.ins.stageMap.activeInHierarchy);
        Assert.Contains("\"Stage 10\"", Scene.Show());
    }

    [Fact]
    public void ConsoleShowsTheScreenTapsAndAnswersAMistypeWithUsage()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("tap campaign\nshow\ntap nothing\nbogus\n"));
        Program.Main();
        // Puts standard output back so later tests do not write into this test's buffer.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });

        var lines = output.ToString().Split('\n');
        Assert.Contains(lines, l => l.Trim() == "stageName \"Stage 1\"");
        Assert.Contains(lines, l => l == "No active button nothing on the screen.");
        // Output ends with a newline, so Split leaves an empty final element and [^2] is the last
        // printed line: the usage reply to "bogus".
        Assert.StartsWith("Commands: tap NAME [N]", lines[^2]);
    }
}
