/*
 * Tests survival mode. Enemies are defeated with Hit and time is advanced with Scene.Wait, then
 * the tests check the enemy index, the health bar, the countdown, the lose payout and the stored
 * best level. Posts counts how many times an event is raised between the call and the assertion.
 */
using DemoObserver;
using Xunit;

public class SurvivalTests : GameTest
{
    [Fact]
    public void BeatingAnEnemyBringsTheNextWithAFullBarAndANewTimer()
    {
        Tap("survival");
        Assert.True(OnPlayManager.ins.survivalMode.activeSelf);
        Scene.Wait(5);
        Hit(CharacterType.Enemy, 0);
        Assert.Equal(1, SurvivalController.ins.curIndex);
        Assert.Equal(1f, OnPlayManager.ins.rightHealth.fillAmount);
        // Each new enemy restarts the countdown at 99, and it drops by one per second waited.
        Assert.Equal("99", OnPlayManager.ins.timeCountDown.text);
        Scene.Wait(1);
        Assert.Equal("98", OnPlayManager.ins.timeCountDown.text);
    }

    [Fact]
    public void LosePaysOnlyLevelsBeyondTheBestAndRaisesIt()
    {
        Tap("survival");
        for (int i = 0; i < 3; i++)
        {
            Hit(CharacterType.Enemy, 0);
        }
        Hit(CharacterType.Player, 0);
        // After three wins the prize figures are 25, 30, 0, 20 and 9, summing to the 84 coins
        // credited; the best level becomes 3.
        Assert.Equal("25 30 0 20 9", Figures(OnSurvivalLose.ins));
        Assert.Equal(25 + 30 + 20 + 9, Game.GetCoin());
        Assert.Equal("84", UIManager.ins.coinText.text);
        Assert.Equal(3, Game.GetMaxSurvivalLevelPass());

        Tap("retryBtn");
        Assert.Equal(0, SurvivalController.ins.curIndex);
        Hit(CharacterType.Enemy, 0);
        Hit(CharacterType.Enemy, 0);
        // Taken before the timed-out fight so each lose event can be checked to fire once.
        var (losses, ends) = (Posts(EventID.OnSurvivalLose), Posts(EventID.OnEndGame));
        Scene.Wait(99);
        Hit(CharacterType.Player, 0);
        Assert.Equal((1, 1), (losses[0], ends[0]));
        // Two wins do not exceed the best of 3, so the retry pays nothing and the best is
        // unchanged.
        Assert.Equal("0", OnSurvivalLose.ins.prizeText.text);
        Assert.Equal(3, Game.GetMaxSurvivalLevelPass());

        Tap("continueBtn");
        Assert.True(UIManager.ins.homePanel.activeSelf);
        Assert.False(MultiTarget.ins.backGround.activeSelf);
    }
}
