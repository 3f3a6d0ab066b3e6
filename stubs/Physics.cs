// A stand-in for the Unity engine: the camera, physics queries, colliders, animator and particle
// systems that the scripts use.
namespace UnityEngine
{
    /// <summary>
    /// Orthographic, looking along +Z from its position; orthographicSize is half the view's height.
    /// </summary>
    public class Camera : Behaviour
    {
        public Rect pixelRect = new Rect(0, 0, 800, 600);
        public float orthographicSize = 5;

        private float HalfWidth => orthographicSize * pixelRect.width / pixelRect.height;

        /// <summary>
        /// The enabled camera of an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Host.objects)
                    if (gameObject.tag == "MainCamera" && gameObject.activeInHierarchy && gameObject.GetComponent<Camera>() is Camera camera && camera.enabled)
                        return camera;
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - pixelRect.x) / pixelRect.width, (position.y - pixelRect.y) / pixelRect.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 viewport = ScreenToViewportPoint(position);
            Vector3 offset = new Vector3((viewport.x * 2 - 1) * HalfWidth, (viewport.y * 2 - 1) * orthographicSize, 0);
            return new Ray(transform.position + offset, Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = position - transform.position;
            return new Vector3(pixelRect.x + (local.x / HalfWidth + 1) / 2 * pixelRect.width, pixelRect.y + (local.y / orthographicSize + 1) / 2 * pixelRect.height, local.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled SphereCollider of an active object that a sphere of the radius, swept
        /// along the ray, meets within maxDistance. As in Unity, colliders the sphere starts inside
        /// are passed over.
        /// </summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (GameObject gameObject in Host.objects)
            {
                if (!gameObject.activeInHierarchy || !(gameObject.GetComponent<SphereCollider>() is SphereCollider collider) || !collider.enabled)
                    continue;
                // The sweep meets the collider where the ray first comes within both radii of its centre.
                Vector3 toCentre = gameObject.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float reach = radius + collider.radius;
                float aside = Vector3.Dot(toCentre, toCentre) - along * along;
                if (aside > reach * reach)
                    continue;
                float distance = along - Mathf.Sqrt(reach * reach - aside);
                if (distance < 0 || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance))
                    continue;
                hitInfo.collider = collider;
                hitInfo.distance = distance;
            }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// Animates only in Unity; nothing is kept.
    /// </summary>
    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value) { }

        public void Play(string stateName) { }
    }

    /// <summary>
    /// Only the timings of its main module: the particles are drawn in Unity alone.
    /// </summary>
    public class ParticleSystem : Component
    {
        public MainModule main { get; } = new MainModule();

        public class MainModule
        {
            public float duration = 5;
            public MinMaxCurve startLifetime = new MinMaxCurve(5);
        }

        public struct MinMaxCurve
        {
            public float constantMax;

            public MinMaxCurve(float constant) { constantMax = constant; }
        }
    }
}
