/*
 * Controls a menu bar with two panels: an actions panel, and an items panel used by the candy and
 * food states. Back, SelectCandy and OnClickFood set State and then call Refresh, which shows one
 * panel and hides the other. In the actions state, Refresh also picks the buttons from the cat
 * model's sleep state and legendary flag. ClickedOn lets callers test whether a screen point falls
 * on the panel that is currently active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MenuBar : MonoBehaviour
{
    private const bool debug = false;

    public CatModel rabbitModel;

    [Header("Subs")]
    public RectTransform actionsSub;
    public RectTransform itemsSub;
    public Transform itemsContent;

    [Header("Rabbit Sub")]
    public GameObject foodButton;
    public GameObject candyButton;
    public GameObject consumablesButton;
    public GameObject alarmButton;
    public GameObject sellButton;
    public GameObject hutchButton;
    public GameObject sleepButton;
    public TextMeshProUGUI textNbCandy;
    public TextMeshProUGUI textNbCarrots;
    public TextMeshProUGUI textNbConsomables;
    public TextMeshProUGUI textNbAlarms;
    public Image candyIcon1;
    public Image candyIcon2;
    public Image candyIcon3;
    public Image foodIcon;


  

    public ItemUI itemUIPrefab;

    /// <summary>
    /// Starts as INVALID. Refresh treats that like an item state and shows the items panel, while
    /// ClickedOn returns false for it.
    /// </summary>
    public STATE State { get; private set; } = STATE.INVALID;

    public void Back()
    {
        State = STATE.ACTIONS;
        Refresh();
    }

    public void Refresh()
    {
        // Refresh sub bars
        if (State == STATE.ACTIONS)
        {
            actionsSub.gameObject.SetActive(true);
            itemsSub.gameObject.SetActive(false);

            // A sleeping cat shows the alarm instead of food, candy and consumables; awake, the
            // reverse.
            if (rabbitModel.State == CAT_STATE.SLEEP)
            {
                candyButton.SetActive(false);
                consumablesButton.SetActive(false);
                foodButton.SetActive(false);
                alarmButton.SetActive(true);

            }
            else
            {
                candyButton.SetActive(true);
                consumablesButton.SetActive(true);
                foodButton.SetActive(true);
                alarmButton.SetActive(false);
            }

			// A legendary cat gets the hutch button in place of the sell button; any other cat
			// gets the reverse.
			if (rabbitModel.Cat.IsLegendary)
			{
				sellButton.SetActive(false);
				hutchButton.SetActive(true);
			}
			else
			{
				sellButton.SetActive(true);
				hutchButton.SetActive(false);
			}

		}
        else
        {
            actionsSub.gameObject.SetActive(false);
            itemsSub.gameObject.SetActive(true);

            // Runs on every Refresh outside the actions state, before any entries are shown.
            itemsContent.DestroyChildren();
        }
    }

    public void SelectCandy()
    {
        State = STATE.CANDY;
        Refresh();
    }

    public void SelectConsumable()
    {
    }

    public void OnClickFood()
    {
        State = STATE.FOOD;
        Refresh();
    }

    public void OnClickFoodLongPress()
    {
    }

    public bool ClickedOn(Vector3 position)
    {
        // An inactive bar never claims a click, whatever its state.
        if (!gameObject.activeInHierarchy)
        {
            return false;
        }
        switch (State)
        {
            case STATE.ACTIONS:
                // The point is compared with the panel rectangle given by GetScreenRect for
                // Camera.main, so callers should pass a position in the same screen space.
                Rect actionRect = actionsSub.GetScreenRect(Camera.main);
                return actionRect.Contains(position);
            case STATE.CANDY:
            case STATE.FOOD:
            
                Rect itemsRect = itemsSub.GetScreenRect(Camera.main);
                return itemsRect.Contains(position);

        }
        // INVALID, and any other state without a case, falls through to false.
        return false;
    }

    public void OnClickSell()
    {
     
    }

    public void OnClickSellAll()
    {
    }

    public void OnClickInfos()
    {
    }

    public void OnClickMutation()
    {
    }

    public void OnClickAlarm()
    {
    }

    public void OnClicGenerateName()
    {
        // Generating a name goes through the same path as the info button.
        OnClickInfos();
    }

    public void OnClickHutch()
    {
    }

    public void OnClickSleep()
    {
        // Puts the cat to sleep with float.MaxValue as the second argument. The bar does not call
        // Refresh here, so the alarm button appears only on a later Refresh.
        rabbitModel.SetState(CAT_STATE.SLEEP, float.MaxValue);
    }
}
