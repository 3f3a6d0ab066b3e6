/*
 * Turns a short press into a tap. The caller records the press start with OnBeginPress, then
 * PerformTap gives up if the cursor moved too far, no camera was found, or the controller reports
 * a circle this slice. Otherwise it sphere-casts from the camera through the screen point, and a
 * collider tagged Enemy that carries an Enemy component is passed to the controller alone as a Tap
 * hit. The last cast is kept so OnDrawGizmos can draw it until it expires.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class TapPatternDetector : MonoBehaviour
    {
        private CursorController _cursorController;
        private Camera _cam;
        private Ray _lastRay;
        private float _lastTravelDistance;
        private bool _hasLastSpherecast;
        private float _gizmoExpireTime;
        
        private Vector3 _startPosition;
        
        [Header("Tap Settings")]
        [SerializeField] [Tooltip("Radius du SphereCast pour détecter les taps.")] float tapRadius = 0.1f;
        [SerializeField] [Tooltip("Distance max du SphereCast pour détecter les taps.")] private float tapMaxDistance = 15f;
        [SerializeField] [Tooltip("Distance maximale de mouvement pour qu'un tap soit valide.")] private float maxTapMovementDistance = 0.05f;

        [Header("Debug Draw")]
        [SerializeField] [Tooltip("Affiche une représentation du SphereCast dans la vue de la scène lors d'un tap.")] 
        private bool drawSpherecastGizmo = true;
        [SerializeField] private Color gizmoColor = Color.cyan;
        [SerializeField] [Tooltip("Durée d'affichage de la visualisation (en secondes).")] 
        private float gizmoDuration = 0.25f;

        private void Awake()
        {
            _cursorController = GetComponent<CursorController>();
        }

        /// <summary>
        /// Start runs after every Awake in the scene, so the controller has had its own Awake
        /// before its camera is read.
        /// </summary>
        private void Start()
        {
            _cam = _cursorController.GetCamera();
        }

        public void OnBeginPress(Vector3 startPosition)
        {
            _startPosition = startPosition;
        }
        
        public void PerformTap(Vector2 screenPosition, Vector3 currentPosition)
        {
            // The distance is in world units: with the default limit of 0.05, a drift of 0.06
            // silently cancels the tap.
            if (Vector3.Distance(_startPosition, currentPosition) > maxTapMovementDistance)
            {
                return;
            }

            if (_cam == null)
            {
                Debug.LogError("La caméra n'est pas assignée dans TapDetector.");
                return;
            }

            // A press that already formed a circle in this slice gives no tap.
            if (_cursorController.CircleFormedThisSlice)
            {
                return;
            }

            // ScreenPointToRay takes the screen position as it is and applies the camera's pixel
            // rect itself, so taps inside a camera that fills only part of the screen still land.
            Ray ray = _cam.ScreenPointToRay(screenPosition);
            bool spherecastHit = Physics.SphereCast(ray, tapRadius, out RaycastHit hit, tapMaxDistance);

            if (drawSpherecastGizmo)
            {
                _lastRay = ray;
                // A miss is drawn to the full tapMaxDistance, and a hit is drawn only as far as
                // the contact distance.
                _lastTravelDistance = spherecastHit ? hit.distance : tapMaxDistance;
                _hasLastSpherecast = true;
                _gizmoExpireTime = Time.time + gizmoDuration;
                Debug.DrawRay(ray.origin, ray.direction * _lastTravelDistance, gizmoColor, gizmoDuration);
            }

            // SphereCast reports only the nearest collider, so an enemy behind another object is
            // not tapped.
            if (spherecastHit && hit.collider.CompareTag("Enemy"))
            {
                Debug.Log("Enemy hit: " + hit.collider.name);
                var enemy = hit.collider.GetComponent<Enemy>();
                if (enemy != null) {
                    _cursorController.HandleEnemiesHit(new List<Enemy> { enemy }, PatternType.Tap);
                }
            }
        }
        
        private void OnDrawGizmos()
        {
            if (!drawSpherecastGizmo || !_hasLastSpherecast) return;
            // The expiry check runs only while playing, so in edit mode the last cast stays drawn.
            if (Application.isPlaying && Time.time > _gizmoExpireTime) return;

            Gizmos.color = gizmoColor;
            Vector3 startPoint = _lastRay.origin;
            Vector3 endPoint = _lastRay.origin + _lastRay.direction * _lastTravelDistance;
            Gizmos.DrawWireSphere(startPoint, tapRadius);
            Gizmos.DrawWireSphere(endPoint, tapRadius);
            Gizmos.DrawLine(startPoint, endPoint);
        }
    }
}
