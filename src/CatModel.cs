using UnityEngine;

/// <summary>
/// The cat in the scene: its data and what it is doing.
/// </summary>
public class CatModel : MonoBehaviour
{
    public Cat Cat = new Cat();

    public CAT_STATE State { get; private set; } = CAT_STATE.IDLE;

    private float stateEndTime;

    /// <summary>
    /// The state lasts duration seconds and then goes back to IDLE; float.MaxValue never ends.
    /// </summary>
    public void SetState(CAT_STATE state, float duration)
    {
        State = state;
        stateEndTime = Time.time + duration;
    }

    private void Update()
    {
        if (State != CAT_STATE.IDLE && Time.time >= stateEndTime)
        {
            State = CAT_STATE.IDLE;
        }
    }
}
