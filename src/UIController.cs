/*
 * Drives the menu, second-chance and end panels, and the level, score, gold and station displays.
 * StartGame hides all panels and starts the game through GameController. On GameOver, the player
 * gets one timed second-chance offer when a rewarded ad is available; the offer leads either to
 * secondChanceUsed or, by button or timeout, to skipClicked. skipClicked resets the level, returns
 * the player to the start, shows the menu and plays an ad.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public GameObject menuPanel;
    public GameObject secondChancePanel;
    public GameObject endPanel;
    public TextMeshProUGUI levelText;
    public Image p1;
    public Image p2;
    public Image p3;

    public static UIController instance;
    public TextMeshPro p1TowerCount; 
    public TextMeshPro p2TowerCount; 
    public TextMeshPro p3TowerCount;    
    public TextMeshProUGUI scoreText;    
    public TextMeshProUGUI goldText;

    public GameObject p2BossText;

    public Image secondChanceTimerImage;

    /// <summary>
    /// Reset in StartGame and cleared by secondChanceUsed, so the offer appears at most once per
    /// game.
    /// </summary>
    [HideInInspector]
    public bool canUseSecondChanceButton = true;

    private void Awake() {
        instance = this;
        // Needs GameController.instance already assigned, since it reads its gold count.
        UpdateGoldCount();
    }
    public void GoToMainMenu() {
        menuPanel.SetActive(true);
        secondChancePanel.SetActive(false);
        endPanel.SetActive(false);
    }
    public void StartGame() {
        canUseSecondChanceButton = true;
        menuPanel.SetActive(false);
        secondChancePanel.SetActive(false);
        endPanel.SetActive(false);
        GameController.instance.StartGame();
        ChangeScoreText(0);
    }

    public void GameOver() {
        menuPanel.SetActive(false);
        // Without an unused offer and an available rewarded ad, the player goes straight to the
        // reset path.
        if(canUseSecondChanceButton && AdvManager.instance.isIncentivizedAvailable()) {
            secondChancePanel.SetActive(true);
            // Stopping by name first restarts a running countdown from 5 s; the name form matches
            // how it was started.
            StopCoroutine("startTimer");
            StartCoroutine("startTimer");
        } else {
            skipClicked();
        }
    }

    /// <summary>
    /// Counts down 5 s and drains the fill; after 2.5 s the fill is 0.5. On expiry it acts as if
    /// Skip was pressed.
    /// </summary>
    IEnumerator startTimer() {
        float remainingTime = 5f;
        while(true) {
            yield return new WaitForEndOfFrame();
            remainingTime -= Time.deltaTime;
            secondChanceTimerImage.fillAmount = remainingTime / 5f;
            if(remainingTime <= 0) {
                skipClicked();
                break;
            }
        }
    }

    public void secondChanceUsed() {
        canUseSecondChanceButton = false;
        // Stops the countdown so it cannot call skipClicked after the second chance is taken.
        StopCoroutine("startTimer");
        secondChancePanel.SetActive(false);
        GameController.instance.secondChanceUsed();
    }

    public void skipClicked() {
        StopCoroutine("startTimer");
        secondChancePanel.SetActive(false);
        menuPanel.SetActive(true);
        // Order matters: the level is rebuilt before the player is reset and the ad is shown.
        GameController.instance.SetupCurrentLevel();
        PlayerController.instance.StartGame();
        AdvManager.instance.showAd();
    }

    /// <summary>
    /// Two points marks the second as the boss and hides the third; other counts change nothing.
    /// </summary>
    public void SetLevelPoints(int count) {
        if(count == 2) {
            p3.gameObject.SetActive(false);
            p2BossText.SetActive(true);
        }
        else if(count == 3) {
            p3.gameObject.SetActive(true);
            p2BossText.SetActive(false);
        }
    }
    /// <summary>
    /// Stations up to count turn black and the rest grey; count 2 gives black, black, grey. Other
    /// counts leave the colours unchanged.
    /// </summary>
    public void SetLevelStation(int count) {
        if(count == 1) {
            p1.color = Color.black;
            p2.color = Color.grey;
            p3.color = Color.grey;
        } else if(count == 2) {
            p1.color = Color.black;
            p2.color = Color.black;
            p3.color = Color.grey;
        } else if(count == 3) {
            p1.color = Color.black;
            p2.color = Color.black;
            p3.color = Color.black;
        }
    }

    public void SetLevelText(int level) {
        levelText.text = "Level " + level;
    }
    /// <summary>
    /// Station numbers outside 1 to 3 are ignored.
    /// </summary>
    public void SetRemainingCountText(int count, int station) {
        if(station == 1) {
            p1TowerCount.text = count.ToString();
        } else if(station == 2) {
            p2TowerCount.text = count.ToString();
        } else if(station == 3) {
            p3TowerCount.text = count.ToString();
        }
    }

    public void ChangeScoreText(int score) {
        scoreText.text = score.ToString();
    }

    public void UpdateGoldCount() {
        goldText.text = GameController.instance.GoldCount.ToString();
    }
}
