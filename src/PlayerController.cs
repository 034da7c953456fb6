/*
 * Aims and fires balls from a player that DOTween moves between platform points. Awake records the
 * starting pose and Start measures the fixed stand-off distance to the first platform point.
 * Update fires repeatedly while the mouse is held, using the current lookDirection. GoToPoint
 * chains a move, a turn and an approach, then hands control back to GameController. StartGame
 * resets the shot timer and the pose for a new run.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
   public GameObject ball;
   public Transform startPoint;
   private Vector3 startPosition;
   private Vector3 startRotation;

   private float _time;
   private float _lastShootTime;
   private Vector3 lookDirection;

   public static PlayerController instance;

   private void Awake() {
      instance = this;
      // Saved so GoToStartPosition can snap back without a tween.
      startPosition = transform.position;
      startRotation = transform.eulerAngles;
   }
   void Start()
   {
      // Measured once; GoToPoint keeps the player this far short of each target.
      distance = (PlatformController.instance.point1.position - transform.position).magnitude;
      lookDirection = PlatformController.instance.point1.position - transform.position;
   }

   public void StartGame() {
      // Starting below zero delays the first shot: _time must pass 0.05, so about 0.25 s of play.
      _time = -0.2f;
      _lastShootTime = 0;
      GoToStartPosition();
      lookDirection = PlatformController.instance.point1.position - transform.position;
   }

   void Update()
   {
      if(GameController.gameState == GameState.Menu || !GameController.CanShoot) {
         return;
      }

      _time += Time.deltaTime;

      // Frame-bound, so at most one ball per frame and one per more than 0.05 s of play.
      if (Input.GetMouseButton(0) && _time - _lastShootTime > 0.05f)
      {
         Shoot();
      }
   }

   void Shoot()
   {
      _lastShootTime = _time;

      GameObject b = Instantiate(ball);
      b.transform.position = startPoint.position;
      b.GetComponent<BallScript>().Init(lookDirection);
   }

   float distance;
   public void GoToPoint(Vector3 hedefNokta,Vector3 currentPoint) {

      // Both y values are flattened so the heading and movement stay horizontal.
      hedefNokta.y = 5.06f;
      currentPoint.y = 5.06f;

      transform.DOMove(currentPoint, 1f)
      .OnComplete(() => {
         Vector3 dir = (hedefNokta - currentPoint).normalized;
         // Angle of the XZ heading measured from forward; for a heading of (1, 0) it gives 90
         // degrees.
         float angle = Vector2.SignedAngle(new Vector2(dir.x, dir.z), Vector2.up);
         // Set before the turn, so shots use the new heading while rotating.
         lookDirection = dir;
         transform.DORotate(new Vector3(-90, angle, 0), 0.3f, RotateMode.Fast)
         .OnComplete(() => {
            // dir is normalized, so the player stops exactly distance short of hedefNokta.
            transform.DOMove(hedefNokta - dir * distance, 1).OnComplete(() => {
               GameController.instance.PlayerReachedPoint();
            });
         });

      });
   }

   public void GoToStartPosition() {
      transform.position = startPosition;
      transform.eulerAngles = startRotation;
   }
}
