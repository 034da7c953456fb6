using UnityEngine;

/// <summary>
/// A fired ball: flies straight and reports the obstacle or the current tower when within 1 of it
/// in the XZ plane; a ball that hits nothing is gone after 2 s.
/// </summary>
public class BallScript : MonoBehaviour
{
    public float speed = 30;
    private Vector3 direction;
    private float age;

    public void Init(Vector3 direction) {
        this.direction = direction.normalized;
    }

    void Update() {
        transform.position += direction * speed * Time.deltaTime;
        age += Time.deltaTime;
        if (FlatDistance(PlatformController.instance.obstacle) < 1) {
            GameController.instance.BallHitObstacle();
            Destroy(gameObject);
        } else if (FlatDistance(PlatformController.instance.GetPoint(GameController.instance.currentStation)) < 1) {
            GameController.instance.BallHitTower();
            Destroy(gameObject);
        } else if (age > 2) {
            Destroy(gameObject);
        }
    }

    float FlatDistance(Transform target) {
        Vector3 d = target.position - transform.position;
        return new Vector3(d.x, 0, d.z).magnitude;
    }
}
