using UnityEngine;

namespace Game
{
    /// <summary>
    /// What a tap hits: sits on an object tagged Enemy, beside its collider.
    /// </summary>
    public class Enemy : MonoBehaviour
    {
    }
}
