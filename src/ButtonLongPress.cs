using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private const bool debug = false;

    [SerializeField, Tooltip("How long must pointer be down on this object to trigger a long press")]
    private float holdTime = 1f;

    public UnityEvent onClick = new UnityEvent();

    public UnityEvent onLongPress = new UnityEvent();

    private float startClick;

    private bool held;
    private Image icon;

    private void Awake()
    {
        // Requires an Image on the same object; progress is shown through fillAmount, so the Image
        // should use a filled type.
        icon = GetComponent<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        held = true;
        startClick = Time.time;
        // Runs OnLongPress by name after holdTime seconds unless the pointer is released or leaves
        // first.
        Invoke("OnLongPress", holdTime);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CancelInvoke("OnLongPress");
        held = false;
        icon.fillAmount = 1;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release before the long press fired is a click; after a long press or leaving, held is
        // already false and nothing more happens.
        CancelInvoke("OnLongPress");
        if (held)
        {
            held = false;
            icon.fillAmount = 1;
            onClick.Invoke();
        }
    }

    private void OnLongPress()
    {
        icon.fillAmount = 1;
        held = false;
        onLongPress.Invoke();
    }

    private void Update()
    {
        if (held)
        {
            float heldTime = Time.time - startClick;
            // The share of holdTime held, so the fill reaches 1 as the long press fires.
            icon.fillAmount = heldTime / holdTime;
        }
    }
}
public enum STATE
{
    INVALID = -1, ACTIONS, CANDY, FOOD
}
