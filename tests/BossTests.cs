/*
 * Plays boss mode from a fresh save by taps and health changes, and checks what the screens and
 * saved data show: the carousel's name, percent and buttons for each boss, the two layers of the
 * boss health bar, the payout and unlock after a win, and the boss health kept after a loss or a
 * timeout.
 */
using DemoObserver;
using Xunit;

public class BossTests : GameTest
{
    [Fact]
    public void CarouselShowsTheBossAndHidesButtonsWhenLocked()
    {
        Tap("boss");
        Assert.Equal("Brawler", ShowBossUI.ins.bossName.text);
        Assert.Equal("0%", ShowBossUI.ins.percentText.text);
        Assert.True(ShowBossUI.ins.startNewMatchBtn.gameObject.activeSelf);
        Assert.True(ShowBossUI.ins.continueBtn.gameObject.activeSelf);

        // The second boss is still locked for a new player, so neither match button is shown.
        Scene.Swipe(1);
        Assert.Equal("Ronin", ShowBossUI.ins.bossName.text);
        Assert.False(ShowBossUI.ins.startNewMatchBtn.gameObject.activeSelf);
        Assert.False(ShowBossUI.ins.continueBtn.gameObject.activeSelf);
    }

    [Fact]
    public void BossBarShowsTheSegmentOfTheBossHealth()
    {
        Tap("boss");
        Tap("startNewMatchBtn");
        var hud = OnPlayManager.ins;
        Assert.True(hud.bossMode.activeSelf);
        Assert.True(hud.bossHealth.activeSelf);
        Assert.False(hud.enemyHealth.activeSelf);

        // At 70 the top bar is half full in colour 1 over a full colour-2 bar; at 10 it is half
        // full in colour 4 with nothing under it, three colour steps for 60 health, so each step
        // spans 20.
        Hit(CharacterType.Boss, 70);
        Assert.Equal(hud.bossHealthColors[1], hud.bossHealthBar1.color);
        Assert.Equal(0.5f, hud.bossHealthBar1.fillAmount, 3);
        Assert.Equal(hud.bossHealthColors[2], hud.bossHealthBar2.color);
        Assert.Equal(1f, hud.bossHealthBar2.fillAmount);

        Hit(CharacterType.Boss, 10);
        Assert.Equal(hud.bossHealthColors[4], hud.bossHealthBar1.color);
        Assert.Equal(0.5f, hud.bossHealthBar1.fillAmount, 3);
        Assert.Equal(0f, hud.bossHealthBar2.fillAmount);
    }

    [Fact]
    public void WinPaysAndUnlocksTheNextBossAndTheVideoPaysAgain()
    {
        Tap("boss");
        Tap("startNewMatchBtn");
        Hit(CharacterType.Boss, 0);
        // 40 + 25 + 0 + 10 + 3 = 78, the coins the win pays.
        Assert.Equal("40 25 0 10 3", Figures(OnBossWin.ins));
        Assert.Equal(78, Game.GetCoin());
        Assert.Equal(LevelType.Pass, Game.BossInfor.data[0].lvType);
        Assert.Equal(LevelType.Active, Game.BossInfor.data[1].lvType);
        var wins = Posts(EventID.OnBossModeWin);
        // Counting starts after the first win, so a second lethal hit on a finished match must
        // post no further win.
        Hit(CharacterType.Boss, 0);
        Assert.Equal(0, wins[0]);

        Tap("rewardVideoBtn");
        // The video pays the 78 again, 156 in all.
        Assert.Equal(156, Game.GetCoin());
        Assert.True(UIManager.ins.bossPanel.activeSelf);
    }

    [Fact]
    public void WinKeepsAPassedNextBossAndTheLastBossUnlocksNone()
    {
        var bosses = Game.BossInfor;
        bosses.data[1].lvType = LevelType.Pass;
        bosses.data[19].lvType = LevelType.Active;
        Game.BossInfor = bosses;
        Tap("boss");
        Tap("startNewMatchBtn");
        Hit(CharacterType.Boss, 0);
        Assert.Equal(LevelType.Pass, Game.BossInfor.data[1].lvType);

        Tap("continueBtn");
        Scene.Swipe(19);
        Tap("startNewMatchBtn");
        Hit(CharacterType.Boss, 0);
        Assert.Equal(LevelType.Pass, Game.BossInfor.data[19].lvType);
    }

    [Fact]
    public void LossStoresTheBossHealthAndContinueResumesThere()
    {
        Tap("boss");
        // With no stored match yet, continue opens no play screen.
        Tap("continueBtn");
        Assert.False(UIManager.ins.playPanel.activeSelf);

        Tap("startNewMatchBtn");
        Hit(CharacterType.Boss, 60);
        Hit(CharacterType.Player, 0);
        Assert.True(UIManager.ins.bossPanel.activeSelf);
        Assert.False(MultiTarget.ins.backGround.activeSelf);
        Assert.Equal("60%", ShowBossUI.ins.percentText.text);

        Tap("continueBtn");
        Assert.True(OnPlayManager.ins.bossMode.activeSelf);
        Assert.Equal(0.6f, OnPlayManager.ins.GetBossHealthAmount());
        Assert.Equal(OnPlayManager.ins.bossHealthColors[2], OnPlayManager.ins.bossHealthBar2.color);
    }

    [Fact]
    public void TimerLossAfterAWinStoresTheNewBossAtFullHealth()
    {
        Tap("boss");
        Tap("startNewMatchBtn");
        Hit(CharacterType.Boss, 0);
        Tap("continueBtn");
        Scene.Swipe(1);
        Tap("startNewMatchBtn");
        // The timer starts at 99, so waiting 99 s runs it out; the boss stored is the newly chosen
        // second one, at full health.
        Scene.Wait(99);
        Assert.Equal(1f, Game.BossInfor.data[1].percent);
    }
}
