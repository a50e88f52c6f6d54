/*
 * Plays the campaign from a fresh save: which stages and levels are locked, the stage-reward
 * popup, the play screen's timer and easing bars, and what a win, a replay, a loss, a retry or a
 * timeout pays and saves. Hit waits half a second so bars settle, while direct Scene.Hit calls
 * watch the easing midway.
 */
using UnityEngine;
using Xunit;

public class CampaignTests : GameTest
{
    /// <summary>
    /// Stage numbers are 1-based and map to the stage list's child at that number minus one.
    /// </summary>
    private static StageUI Stage(int number) => ShowStage.ins.content.GetChild(number - 1).GetComponent<StageUI>();

    [Fact]
    public void StageTwoUnlocksOnceLevelIndex19IsPassed()
    {
        // Level 1 of stage 2 reads 21, so stage 2 opens only once index 19, the twentieth level,
        // is passed; at 18 its button does nothing.
        Game.SetMaxCampaignLevelPass(18);
        Tap("campaign");
        Assert.True(Stage(2).lockIcon.gameObject.activeSelf);
        Tap("btnStage", 2);
        Assert.False(ShowLevel.ins.levelMap.activeSelf);

        Game.SetMaxCampaignLevelPass(19);
        Tap("home");
        Tap("campaign");
        Assert.False(Stage(2).lockIcon.gameObject.activeSelf);
        Assert.True(Stage(3).lockIcon.gameObject.activeSelf);
        Tap("btnStage", 2);
        // curStage is 0-based: stage 2 is 1.
        Assert.Equal(1, ShowStage.ins.curStage);
        Assert.Equal("21", ShowLevel.ins.levels[0].levelText.text);
    }

    [Fact]
    public void LevelMapShowsTheStageAndBackReturnsToStageMap()
    {
        Tap("campaign");
        Tap("btnStage");
        Assert.False(ShowStage.ins.stageMap.activeSelf);
        Assert.True(ShowLevel.ins.levelMap.activeSelf);
        Assert.Equal("0/40\nstage reward", ShowLevel.ins.stageStarText.text);
        Assert.False(ShowLevel.ins.levels[0].lockIcon.gameObject.activeSelf);
        Assert.True(ShowLevel.ins.levels[1].lockIcon.gameObject.activeSelf);
        Tap("btnLevel", 2);
        Assert.False(UIManager.ins.playPanel.activeSelf);

        Tap("backBtn");
        Assert.True(ShowStage.ins.stageMap.activeSelf);
        Assert.False(ShowLevel.ins.levelMap.activeSelf);
    }

    [Fact]
    public void StageRewardOpensOnceAtFortyStars()
    {
        Tap("campaign");
        Tap("btnStage");
        Tap("reward");
        Assert.False(ShowLevel.ins.rewardPopup.activeSelf);

        // Fourteen levels at 3 stars give 42, past the 40 the reward needs.
        for (int i = 0; i < 14; i++)
        {
            Game.UpdateCampaignLevel(new PlayerCampaignLevelInfor { index = i, lvType = LevelType.Pass, star = 3 });
        }
        Tap("backBtn");
        Tap("btnStage");
        Assert.Equal("42/40\nstage reward", ShowLevel.ins.stageStarText.text);
        Tap("reward");
        Assert.True(ShowLevel.ins.rewardPopup.activeSelf);
        Assert.True(Game.GetStageReward()[0]);
        Tap("close");
        // The reward is now marked taken, so a second tap opens nothing.
        Tap("reward");
        Assert.False(ShowLevel.ins.rewardPopup.activeSelf);
    }

    [Fact]
    public void HudCountsDownAndEasesTheEnemyBar()
    {
        PlayLevel(1);
        Assert.True(OnPlayManager.ins.campaginMode.activeSelf);
        Assert.Equal("Brawler", OnPlayManager.ins.enemyAvatar.sprite.name);
        // The timer starts at 99, and two seconds show 97.
        Scene.Wait(2);
        Assert.Equal("97", OnPlayManager.ins.timeCountDown.text);
        // Scene.Hit skips Hit's wait: after 0.1 s the bar is still between half and full, and by
        // 0.3 s it has reached 0.5.
        Scene.Hit(CharacterType.Enemy, 50);
        Scene.Wait(0.1f);
        Assert.InRange(OnPlayManager.ins.rightHealth.fillAmount, 0.51f, 0.99f);
        Scene.Wait(0.2f);
        Assert.Equal(0.5f, OnPlayManager.ins.rightHealth.fillAmount);
    }

    [Fact]
    public void FirstClearPaysInFullAndReplayOnlyRaisesStars()
    {
        PlayLevel(1);
        Hit(CharacterType.Enemy, 80);
        Hit(CharacterType.Player, 60);
        Hit(CharacterType.Enemy, 40);
        Hit(CharacterType.Enemy, 0);
        // perfect comes from the HUD's count of this match; 25 + 25 + perfect + 10 + 6 is what the
        // win pays and shows.
        int perfect = OnPlayManager.ins.count;
        Assert.False(UIManager.ins.playPanel.activeSelf);
        Assert.Equal($"25 25 {perfect} 10 6", Figures(OnCampaignWinUI.ins));
        int coins = 25 + 25 + perfect + 10 + 6;
        Assert.Equal(coins, Game.GetCoin());
        Assert.Equal(coins.ToString(), UIManager.ins.coinText.text);
        // Player health 60 falls in the 50 to 69 band, two stars.
        Assert.Equal(2, Game.GetCampaignLevel().data[0].star);
        Assert.Equal(LevelType.Active, Game.GetCampaignLevel().data[1].lvType);

        Tap("continueBtn");
        Assert.True(ShowLevel.ins.levelMap.activeInHierarchy);
        Tap("btnLevel");
        // A replay at 30 health keeps the best 2 stars; a clean replay then raises them to 3,
        // while the highest passed index stays 0.
        Hit(CharacterType.Player, 30);
        Hit(CharacterType.Enemy, 0);
        Assert.Equal("7", OnCampaignWinUI.ins.missionText.text);
        Assert.Equal(2, Game.GetCampaignLevel().data[0].star);
        Tap("continueBtn");
        Tap("btnLevel");
        Hit(CharacterType.Enemy, 0);
        Assert.Equal(3, Game.GetCampaignLevel().data[0].star);
        Assert.Equal(0, Game.GetMaxCampaignLevelPass());
    }

    [Fact]
    public void StarsFollowThePlayersHealthThresholds()
    {
        // Player health and the stars expected: under 50 one star, 50 to 69 two, 70 and more
        // three.
        var healthAndStars = new[] { (49, 1), (50, 2), (69, 2), (70, 3) };
        for (int level = 1; level <= healthAndStars.Length; level++)
        {
            PlayLevel(level);
            Hit(CharacterType.Player, healthAndStars[level - 1].Item1);
            Hit(CharacterType.Enemy, 0);
            Tap("continueBtn");
            Assert.Equal(healthAndStars[level - 1].Item2, Game.GetCampaignLevel().data[level - 1].star);
            Tap("home");
        }
    }

    [Fact]
    public void RewardVideoPaysTheTotalAgainAndReturnsToLevelMap()
    {
        PlayLevel(1);
        Hit(CharacterType.Enemy, 0);
        int total = OnCampaignWinUI.ins.total;
        Tap("rewardVideoBtn");
        Assert.Equal(2 * total, Game.GetCoin());
        Assert.False(OnCampaignWinUI.ins.gameObject.activeSelf);
        Assert.True(ShowLevel.ins.levelMap.activeInHierarchy);
    }

    [Fact]
    public void LosePaysBonusesAndRetryKeepsTheLossWhileANewStartForgetsIt()
    {
        PlayLevel(1);
        Hit(CharacterType.Enemy, 80);
        Hit(CharacterType.Player, 0);
        // 0 + 0 + 0 + 20 + 3 = 23 coins for the loss.
        Assert.Equal("0 0 0 20 3", Figures(OnCampaignLoseUI.ins));
        Assert.Equal(23, Game.GetCoin());
        Assert.Equal(1, CampaignController.ins.enemyWinCount);

        Tap("retryBtn");
        Assert.True(UIManager.ins.playPanel.activeSelf);
        Assert.Equal(1f, OnPlayManager.ins.leftHealth.fillAmount);
        Hit(CharacterType.Enemy, 0);
        // After a retry the earlier loss still counts and the win's prize shows 0; entering
        // through the level button resets the count to 0.
        Assert.Equal("0", OnCampaignWinUI.ins.prizeText.text);

        Tap("continueBtn");
        Tap("btnLevel");
        Assert.Equal(0, CampaignController.ins.enemyWinCount);
    }

    [Fact]
    public void TimerRunningOutLosesAndOkReturnsToTheStagesLevelMap()
    {
        // Passing index 19 opens stage 2, whose first level then runs out its 99 s timer.
        Game.UpdateCampaignLevel(new PlayerCampaignLevelInfor { index = 19, lvType = LevelType.Pass, star = 1 });
        Game.SetMaxCampaignLevelPass(19);
        PlayLevel(1, stage: 2);
        Scene.Wait(99);
        Assert.True(OnCampaignLoseUI.ins.gameObject.activeSelf);
        Tap("continueBtn");
        Assert.True(ShowLevel.ins.levelMap.activeInHierarchy);
        Assert.Equal("21", ShowLevel.ins.levels[0].levelText.text);
    }
}
