/*
 * Recolours tower and obstacle materials and swaps the background image by level number. Both
 * lists cycle with modulo, so levels wrap around them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThemeController : MonoBehaviour
{
    public List<Theme> themes; 
    public Theme selectedTheme;

    [SerializeField]
    public List<Sprite> bgs;

    [SerializeField]
    private Image bg;
    [SerializeField]
    private Material towerMat1;
    [SerializeField]
    private Material towerMat2;
    [SerializeField]
    private Material obtacleMat1;
    [SerializeField]
    private Material obtacleMat2;

    public static ThemeController instance;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Cycles themes by level number; with 4 themes, level 6 uses theme 2. An
    /// empty list throws on the modulo.
    /// </summary>
    public void ChooseThemeForLevel(int currentLevel) {
        selectedTheme = themes[currentLevel % themes.Count];
        // Changes the shared Material assets, so every renderer using them takes the new colours.
        towerMat1.color = selectedTheme.towerColor1;
        towerMat2.color = selectedTheme.towerColor2;
        obtacleMat1.color = selectedTheme.obstacleColor1;
        obtacleMat2.color = selectedTheme.obstacleColor2;
    }

    public void ChooseLevelBG(int currentLevel) {
        // Cycles separately from themes; with 3 backgrounds and 4 themes the pairings shift each
        // level. An empty list throws.
        bg.sprite = bgs[currentLevel % bgs.Count];
    }
}

/// <summary>
/// Serializable so Inspector-edited theme lists hold these colours.
/// </summary>
[System.Serializable]
public class Theme {
    public Color towerColor1;
    public Color towerColor2;

    public Color obstacleColor1;
    public Color obstacleColor2;
}
