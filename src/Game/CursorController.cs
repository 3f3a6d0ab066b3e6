using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Reads the pointer each frame and hands a press and its release to the TapPatternDetector
    /// beside it, positions in its camera's viewport (0..1).
    /// </summary>
    public class CursorController : MonoBehaviour
    {
        [SerializeField] private Camera _camera;

        private TapPatternDetector _tapPatternDetector;

        /// <summary>
        /// Set by whatever detects circles; cleared when a new press begins.
        /// </summary>
        public bool CircleFormedThisSlice { get; set; }

        private void Start()
        {
            _tapPatternDetector = GetComponent<TapPatternDetector>();
        }

        public Camera GetCamera()
        {
            if (_camera == null)
            {
                _camera = Camera.main;
            }
            return _camera;
        }

        private void Update()
        {
            Vector3 viewportPosition = GetCamera().ScreenToViewportPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                CircleFormedThisSlice = false;
                _tapPatternDetector.OnBeginPress(viewportPosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                _tapPatternDetector.PerformTap(Input.mousePosition, viewportPosition);
            }
        }

        public void HandleEnemiesHit(List<Enemy> enemies, PatternType pattern)
        {
            foreach (Enemy enemy in enemies)
            {
                Debug.Log(pattern + " hit on " + enemy.name);
                Destroy(enemy.gameObject);
            }
        }
    }
}
