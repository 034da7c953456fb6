/*
 * Checks whole play-throughs against the scene that Program builds. xUnit creates a new instance
 * for each test, and its constructor reloads the scene, plays one frame so that Awake and Start
 * have run, and freezes the obstacle. The tests press buttons by calling UIController methods and
 * fire by holding the mouse for whole frames through Hold. They then check the UI texts, colours,
 * panels and the player's pose.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    UIController ui => UIController.instance;
    Transform player => PlayerController.instance.transform;
    string Screen => string.Join(" ", ui.levelText.text, ui.goldText.text, ui.p1TowerCount.text, ui.p2TowerCount.text, ui.p3TowerCount.text);

    public GameTests() {
        Program.LoadScene();
        Program.Play(1 / 60f);
        // After one frame at 90 degrees a second the obstacle sits at 1.5 degrees, about (0.05, 0,
        // 12), which is 2 beyond the first tower, and with speed 0 it stays there.
        PlatformController.instance.obstacleSpeed = 0;
    }

    static void Hold(float seconds) {
        Input.mouseHeld = true;
        Program.Play(seconds);
        Input.mouseHeld = false;
    }

    static void AssertTheme(int level) {
        ThemeController t = ThemeController.instance;
        Assert.Same(t.themes[level % 2], t.selectedTheme);
        // The background image is a private field, so it is read through reflection.
        Assert.Same(t.bgs[level % 3], ((Image)typeof(ThemeController).GetField("bg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t)).sprite);
    }

    [Fact]
    public void LaunchShowsTheMenuOfLevelOne() {
        Assert.True(ui.menuPanel.activeSelf && !ui.p2BossText.activeSelf);
        Assert.Equal("Level 1 0 10 10 10", Screen);
        Assert.Equal(new[] { Color.black, Color.grey, Color.grey }, new[] { ui.p1.color, ui.p2.color, ui.p3.color });
        AssertTheme(1);
    }

    [Fact]
    public void HoldingAfterPlayKnocksBlocksOffTheTower() {
        // Neither the hold in the menu nor a 0.2 s hold after Play is expected to change the
        // count.
        Hold(0.5f);
        ui.StartGame();
        Hold(0.2f);
        Program.Play(0.5f);
        Assert.Equal("10", ui.p1TowerCount.text);
        Hold(0.3f);
        Program.Play(0.5f);
        int left = int.Parse(ui.p1TowerCount.text);
        Assert.InRange(left, 1, 9);
        // The score should equal the blocks knocked off, for example 3 when 7 are left.
        Assert.Equal(10 - left, int.Parse(ui.scoreText.text));
    }

    [Fact]
    public void AClearedTowerSendsThePlayerToTheNextStation() {
        Vector3 tower2 = PlatformController.instance.point2.position + new Vector3(0, 5.06f, 0);
        float gap = (PlatformController.instance.point1.position - player.position).magnitude;
        ui.StartGame();
        bool atTower1 = false;
        // 250 one-frame holds last about 4.2 s, and the player must land exactly on tower 1 in at
        // least one of those frames.
        for (int i = 0; i < 250; i++) {
            Hold(1 / 60f);
            atTower1 |= player.position == new Vector3(0, 5.06f, 10);
        }
        Assert.True(atTower1);
        Assert.Equal(45, player.eulerAngles.y, 2);
        // gap is sqrt(5.06² + 10²), about 11.21, because it includes the player's height above
        // point1, and the player should end that far from a point 5.06 above point2.
        Assert.Equal(gap, (tower2 - player.position).magnitude, 2);
        Assert.Equal(Color.black, ui.p2.color);
        Hold(1);
        Assert.NotEqual("10", ui.p2TowerCount.text);
    }

    [Theory]
    [InlineData(1, "10")]
    [InlineData(5, "20")]
    public void ClearingEveryStationWinsTheLevel(int level, string boss) {
        GameController.instance.currentLevel = level;
        GameController.instance.SetupCurrentLevel();
        // Level 5 shows the boss text and hides the third tower.
        Assert.Equal(level == 5, ui.p2BossText.activeSelf && !ui.p3.gameObject.activeSelf);
        Assert.Equal(boss, ui.p2TowerCount.text);
        ui.StartGame();
        Hold(10);
        PrizePanel prize = PrizePanel.instance;
        Assert.True(ui.endPanel.activeSelf);
        // Both levels give 30 diamonds: 10 + 10 + 10 blocks at level 1, and 10 + 20 at level 5.
        Assert.Equal("You have earned 30 diamonds!Collect 30 diamondsWatch ad for 90 diamonds", prize.titleText.text + prize.collectText.text + prize.collectX3Text.text);
        // The next level, 2 or 6, is not a multiple of 5, so it has three towers of 10 again.
        Assert.Equal($"Level {level + 1} 30 10 10 10", Screen);
        AssertTheme(level + 1);
        ui.GoToMainMenu();
        Assert.True(ui.menuPanel.activeSelf && !ui.endPanel.activeSelf);
    }

    [Theory]
    [InlineData("continue")]
    [InlineData("wait")]
    [InlineData("no ad")]
    public void TheObstacleEndsTheRun(string how) {
        PlatformController.instance.obstacleSpeed = 90;
        // With 100 blocks a tower cannot be cleared before the turning obstacle is hit, and
        // SetupCurrentLevel applies the new count because Start has already run.
        GameController.instance.blocksPerTower = 100;
        GameController.instance.SetupCurrentLevel();
        AdvManager.instance.incentivizedAvailable = how != "no ad";
        ui.StartGame();
        Hold(2.5f);
        Assert.Equal(how != "no ad", ui.secondChancePanel.activeSelf);
        if (how == "continue") {
            Program.Play(1);
            Assert.InRange(ui.secondChanceTimerImage.fillAmount, 0.1f, 0.9f);
            ui.secondChanceUsed();
            string score = ui.scoreText.text;
            Hold(3);
            Assert.NotEqual(score, ui.scoreText.text);
        }
        // Play(0) runs no frames, while 5.1 s of waiting is expected to close the second-chance
        // panel.
        Program.Play(how == "wait" ? 5.1f : 0);
        Assert.True(ui.menuPanel.activeSelf && !ui.secondChancePanel.activeSelf);
        Assert.Equal("Level 1 0 100 100 100", Screen);
        Assert.Equal(new Vector3(0, 5.06f, 0), player.position);
        // In every case, one ad is expected to have been asked for.
        Assert.Equal(1, AdvManager.instance.adsShown);
    }
}
