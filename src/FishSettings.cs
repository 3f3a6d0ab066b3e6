using UnityEngine;

/// <summary>
/// Tuning shared by every fish: its size and weight ranges, life cycle timings, swimming and the
/// jump with its effects.
/// </summary>
public class FishSettings : ScriptableObject
{
    [Header("Size and weight")]
    public float minScaleFactor = 0.5f;
    public float maxScaleFactor = 1.5f;
    public float minWeight = 100f;
    public float maxWeight = 1000f;

    [Header("Life cycle")]
    public float timeToFullSize = 1f;
    public float minSwimTime = 5f;
    public float maxSwimTime = 10f;
    public float timeToDisappear = 1f;

    [Header("Swimming")]
    public float swimSpeed = 1f;
    public float turnSpeed = 2f;
    public float changeDirectionCooldown = 2f;

    [Header("Jump")]
    public float jumpCooldown = 3f;
    public float jumpProximity = 1f;
    public float jumpDuration = 1f;
    public float jumpHeight = 1f;
    public float fxHeight = 0.1f;
    public ParticleSystem jumpFXPrefab;
    public ParticleSystem landFXPrefab;
}
