using UnityEngine;

/// <summary>
/// Holds the towers and turns the obstacle round the current station's tower; the last Awake
/// sets instance.
/// </summary>
public class PlatformController : MonoBehaviour
{
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform obstacle;
    public float obstacleRadius = 2;
    /// <summary>Degrees a second.</summary>
    public float obstacleSpeed = 90;

    public static PlatformController instance;

    // Angle 0 is +z from the tower, the far side.
    private float angle;

    void Awake() {
        instance = this;
    }

    public Transform GetPoint(int station) {
        return station == 1 ? point1 : station == 2 ? point2 : point3;
    }

    void Update() {
        angle += obstacleSpeed * Time.deltaTime;
        Vector3 offset = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), 0, Mathf.Cos(angle * Mathf.Deg2Rad));
        obstacle.position = GetPoint(GameController.instance.currentStation).position + offset * obstacleRadius;
    }
}
