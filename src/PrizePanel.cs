/*
 * Fills the reward panel's labels from one diamond count and shows it; the ad option offers
 * triple, so 4 diamonds reads 12.
 */
using TMPro;
using UnityEngine;

public class PrizePanel : MonoBehaviour
{
    public GameObject panel;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI collectText;
    public TextMeshProUGUI collectX3Text;

    public static PrizePanel instance;

    void Awake() {
        instance = this;
    }

    public void SetupPanel(int goldCount) {
        titleText.text = "You have earned " + goldCount + " diamonds!";
        collectText.text = "Collect " + goldCount + " diamonds";
        collectX3Text.text = "Watch ad for " + goldCount * 3 + " diamonds";
        panel.SetActive(true);
    }
    
}
