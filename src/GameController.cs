using UnityEngine;

/// <summary>
/// Runs the level: the blocks left on each station's tower, the score and the diamonds; the last
/// Awake sets instance.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static GameState gameState = GameState.Menu;
    public static bool CanShoot;

    public int GoldCount;
    public int currentLevel = 1;
    public int currentStation;
    public int blocksPerTower = 10;

    private int[] remaining;
    private int score;

    void Awake() {
        instance = this;
    }

    void Start() {
        SetupCurrentLevel();
    }

    /// <summary>
    /// Every fifth level has two stations, the second a boss tower of twice the blocks.
    /// </summary>
    public void SetupCurrentLevel() {
        gameState = GameState.Menu;
        CanShoot = false;
        currentStation = 1;
        remaining = currentLevel % 5 == 0
            ? new[] { blocksPerTower, blocksPerTower * 2 }
            : new[] { blocksPerTower, blocksPerTower, blocksPerTower };
        for (int i = 0; i < remaining.Length; i++) {
            UIController.instance.SetRemainingCountText(remaining[i], i + 1);
        }
        ThemeController.instance.ChooseThemeForLevel(currentLevel);
        ThemeController.instance.ChooseLevelBG(currentLevel);
        UIController.instance.SetLevelPoints(remaining.Length);
        UIController.instance.SetLevelStation(currentStation);
        UIController.instance.SetLevelText(currentLevel);
    }

    public void StartGame() {
        gameState = GameState.InGame;
        CanShoot = true;
        score = 0;
        PlayerController.instance.StartGame();
    }

    /// <summary>
    /// A cleared tower sends the player on to the next station, or wins the level at the last one.
    /// </summary>
    public void BallHitTower() {
        if (!CanShoot) {
            return;
        }
        int left = --remaining[currentStation - 1];
        score++;
        UIController.instance.SetRemainingCountText(left, currentStation);
        UIController.instance.ChangeScoreText(score);
        if (left > 0) {
            return;
        }
        CanShoot = false;
        PlatformController platforms = PlatformController.instance;
        if (currentStation < remaining.Length) {
            PlayerController.instance.GoToPoint(platforms.GetPoint(currentStation + 1).position, platforms.GetPoint(currentStation).position);
        } else {
            GoldCount += score;
            UIController.instance.UpdateGoldCount();
            PrizePanel.instance.SetupPanel(score);
            currentLevel++;
            SetupCurrentLevel();
        }
    }

    public void BallHitObstacle() {
        if (!CanShoot) {
            return;
        }
        CanShoot = false;
        UIController.instance.GameOver();
    }

    public void PlayerReachedPoint() {
        currentStation++;
        UIController.instance.SetLevelStation(currentStation);
        CanShoot = true;
    }

    public void secondChanceUsed() {
        CanShoot = true;
    }
}
