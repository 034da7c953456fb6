// Stand-in for the Unity engine's UI: an image that holds its colour, fill and sprite.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color;
    public float fillAmount = 1;
    public Sprite sprite;
}
