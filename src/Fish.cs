/*
 * Drives one fish through a timed life. It grows from zero to a random size, swims on the water
 * surface toward random targets inside the bounds given to Init, may jump once when near the
 * centre of those bounds, then shrinks and destroys itself. Init must run before Start, because
 * Start picks the first target from the bounds that Init stores. Update steers the fish in every
 * state except JUMPING, then runs the step for the current state; each step advances
 * lifeCycleTimer and sets currentState for the next frame. The collider is on only during the
 * jump, and one static container holds the splash effects of all fish.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public bool IsGoodToCatch { get; private set; }
    /// <summary>
    /// Set once in Init from the random scale, so a bigger fish is heavier.
    /// </summary>
    public int Weight { get; private set; }

    private enum FishState
    {
        GROWING,
        SWIMMING,
        JUMPING,
        SHRINKING,
        END
    }

    [Space, SerializeField] private FishSettings fishSettings;
    [SerializeField] private Collider fishCollider;
    [SerializeField] private Animator animator;

    /// <summary>
    /// Jump length in seconds, shortened by the multiplier; jumpDuration 1 with multiplier 2 gives
    /// 0.5 s, and the animator gets the same multiplier so the clip keeps pace.
    /// </summary>
    private float jumpDurationWithMultiplier;
    private FishState currentState;
    /// <summary>
    /// Allows at most one jump per fish. Once set, it also stops jumpCooldownTimer from growing.
    /// </summary>
    private bool haveJumped;
    private Vector3 targetScale, targetPosition, jumpStartPosition, jumpEndPosition;
    private float waterSurfaceHeight;
    private float minX, maxX, minZ, maxZ;
    private Vector3 centerPosition;
    private Vector3 initialScale = Vector3.one;
    /// <summary>
    /// lifeCycleTimer is reused by growing, swimming, shrinking and the jump's end, and is reset to
    /// 0 at each hand-over so each phase times itself from zero.
    /// </summary>
    private float swimTime, lifeCycleTimer = 0f, jumpCooldownTimer = 0, jumpTimer = 0, directionTimer = 0;

    /// <summary>
    /// Static, so it is shared by every fish; the first Init creates it and later fish reuse it as
    /// the parent of their effects.
    /// </summary>
    private static Transform particulesContainer;

    public void Init(bool isGoodToCatch, float jumpSpeedMultiplier, float minX, float maxX, float minZ, float maxZ, float waterSurfaceHeight)
    {
        IsGoodToCatch = isGoodToCatch;
        this.waterSurfaceHeight = waterSurfaceHeight;
        this.minX = minX;
        this.maxX = maxX;
        this.minZ = minZ;
        this.maxZ = maxZ;
        // Jumps are allowed only within jumpProximity of this point, which is measured in Swim.
        centerPosition = new Vector3((minX + maxX) / 2, transform.position.y, (minZ + maxZ) / 2);

        jumpDurationWithMultiplier = fishSettings.jumpDuration / jumpSpeedMultiplier;
        animator.SetFloat("JumpSpeedMultiplier", jumpSpeedMultiplier);

        float randomScale = Random.Range(fishSettings.minScaleFactor, fishSettings.maxScaleFactor);
        targetScale = new Vector3(randomScale, randomScale, randomScale);
        // Weight scales linearly with size; a scale midway between the min and max factors gives
        // the mid weight. Equal min and max factors give the min weight.
        Weight = Mathf.RoundToInt(Mathf.Lerp(fishSettings.minWeight, fishSettings.maxWeight, Mathf.InverseLerp(fishSettings.minScaleFactor, fishSettings.maxScaleFactor, randomScale)));

        // Kept off except between InitJump and EndJump.
        fishCollider.enabled = false;
        initialScale = transform.localScale;

        currentState = FishState.GROWING;

        if (particulesContainer == null)
        {
            particulesContainer = new GameObject("ParticulesContainer").transform;
        }
    }

    private void Start()
    {
        ChooseNewTargetPosition();
        // Starts invisible so that Grow scales up from nothing; Grow overwrites the scale on the
        // next Update.
        transform.localScale = Vector3.zero;
    }

    private void Update()
    {
        // Steering stops while jumping so the jump follows its own arc; in the other states the
        // fish keeps turning toward the target and re-picks it every changeDirectionCooldown
        // seconds.
        if (currentState != FishState.JUMPING)
        {
            SwimTowardsTarget();
            directionTimer += Time.deltaTime;
            if (directionTimer >= fishSettings.changeDirectionCooldown)
            {
                directionTimer = 0f;
                ChooseNewTargetPosition();
            }
            // The jump cooldown counts from spawn, including the time spent growing.
            if (!haveJumped)
            {
                jumpCooldownTimer += Time.deltaTime;
            }
        }

        // END has no case; the object is already being destroyed by then.
        switch (currentState)
        {
            case FishState.GROWING:
                Grow();
                break;

            case FishState.SWIMMING:
                Swim();
                break;

            case FishState.JUMPING:
                Jump();
                break;

            case FishState.SHRINKING:
                Shrink();
                break;
        }
    }

    /// <summary>
    /// Logs a message that depends on IsGoodToCatch and removes the fish at once, whatever its
    /// state.
    /// </summary>
    public void Catch()
    {
        if (!IsGoodToCatch)
        {
            Debug.Log("Wrong fish caught, you lost a life!");
        }
        else
        {
            Debug.Log($"Fish of weight {Weight}g caught!");
        }
        Destroy(gameObject);
    }

    private void Grow()
    {
        lifeCycleTimer += Time.deltaTime;
        // Fraction of full size; with timeToFullSize 2, after 1 s the fish is at half of
        // targetScale.
        float scaleFactor = lifeCycleTimer / fishSettings.timeToFullSize;
        transform.localScale = targetScale * scaleFactor;
        if (lifeCycleTimer >= fishSettings.timeToFullSize)
        {
            lifeCycleTimer = 0f;
            // The swim length is drawn once, on entering SWIMMING.
            swimTime = Random.Range(fishSettings.minSwimTime, fishSettings.maxSwimTime);
            currentState = FishState.SWIMMING;
        }
    }

    private void Shrink()
    {
        lifeCycleTimer += Time.deltaTime;
        // Shrinks from targetScale, the size it grew to, so there is no jump in size as it switches
        // from swimming to shrinking.
        float scaleFactor = 1 - lifeCycleTimer / fishSettings.timeToDisappear;
        transform.localScale = targetScale * scaleFactor;
        if (lifeCycleTimer >= fishSettings.timeToDisappear)
        {
            lifeCycleTimer = 0f;
            currentState = FishState.END;
            Destroy(gameObject);
        }
    }

    private void Swim()
    {
        lifeCycleTimer += Time.deltaTime;

        // A full 3D offset, so any height difference between the fish and the centre also counts
        // toward the distance.
        Vector3 distanceToCenter = centerPosition - transform.position;

        if (!haveJumped && jumpCooldownTimer >= fishSettings.jumpCooldown && distanceToCenter.magnitude <= fishSettings.jumpProximity)
        {
            InitJump();
        }
        // Skipped when a jump just started: the jump is finished first, and EndJump moves on to
        // SHRINKING.
        else if (lifeCycleTimer >= swimTime)
        {
            lifeCycleTimer = 0f;
            currentState = FishState.SHRINKING;
        }
    }

    private void InitJump()
    {
        currentState = FishState.JUMPING;
        haveJumped = true;
        fishCollider.enabled = true;

        animator.Play("Jump");

        Vector3 fxPos = new Vector3(transform.position.x, waterSurfaceHeight + fishSettings.fxHeight, transform.position.z);
        // The effect is placed at the fish's x and z, fxHeight above the water surface, and
        // parented to the shared container.
        var fx = Instantiate(fishSettings.jumpFXPrefab, fxPos, Quaternion.identity, particulesContainer);
        DestroyFXAfterAnimation(fx);

        jumpStartPosition = transform.position;
        // The jump lands half a unit ahead along the direction the fish is facing.
        jumpEndPosition = jumpStartPosition + transform.forward * 0.5f;
        jumpTimer = 0f;
    }

    private void Jump()
    {
        jumpTimer += Time.deltaTime;
        float fraction = jumpTimer / jumpDurationWithMultiplier;
        // The sine arc is 0 at the start and end and peaks at jumpHeight halfway; at fraction 0.5,
        // sin(π/2) = 1.
        float jumpHeightOffset = Mathf.Sin(fraction * Mathf.PI) * fishSettings.jumpHeight;
        transform.position = Vector3.Lerp(jumpStartPosition, jumpEndPosition, fraction) + new Vector3(0, jumpHeightOffset, 0);
        if (jumpTimer >= jumpDurationWithMultiplier)
            EndJump();
    }

    /// <summary>
    /// A jump always leads straight to SHRINKING, so a fish never swims again after jumping.
    /// </summary>
    private void EndJump()
    {
        jumpTimer = 0f;
        lifeCycleTimer = 0f;
        fishCollider.enabled = false;

        Vector3 fxPos = new Vector3(transform.position.x, waterSurfaceHeight + fishSettings.fxHeight, transform.position.z);
        var fx = Instantiate(fishSettings.landFXPrefab, fxPos, Quaternion.identity, particulesContainer);
        DestroyFXAfterAnimation(fx);

        currentState = FishState.SHRINKING;
    }

    private void ChooseNewTargetPosition()
    {
        // The target keeps the fish's current height; only x and z are drawn within the bounds.
        float randomX = Mathf.Clamp(Random.Range(minX, maxX), minX, maxX);
        float randomZ = Mathf.Clamp(Random.Range(minZ, maxZ), minZ, maxZ);
        targetPosition = new Vector3(randomX, transform.position.y, randomZ);
    }

    private void SwimTowardsTarget()
    {
        Quaternion targetRotation = Quaternion.LookRotation((targetPosition - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * fishSettings.turnSpeed);
        // The fish moves along its own forward vector, not straight at the target, so it follows a
        // curve whose tightness depends on turnSpeed.
        transform.position += transform.forward * fishSettings.swimSpeed * Time.deltaTime;
        // Pins the fish to the water surface after each move.
        transform.position = new Vector3(transform.position.x, waterSurfaceHeight, transform.position.z);
    }

    private void DestroyFXAfterAnimation(ParticleSystem fx)
    {
        // Waits for the emission duration plus the longest particle lifetime, so the last
        // particles can finish before the object is removed.
        Destroy(fx.gameObject, fx.main.duration + fx.main.startLifetime.constantMax);
    }
}
