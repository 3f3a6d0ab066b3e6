/*
 * Shows one item as a UI entry: Init keeps the bar, model and item, sets the icon sprite and, when
 * the item has one, its 2D material. Refresh writes Size into the count text.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ItemUI : MonoBehaviour
{
    public int Size = 1;

    public Text nbText;

    private Item item;
    private CatModel rabbitModel;
    private MenuBar actionBar;
    public Image imageIcon;
    public Image imageCircle;
    public Material material;

    public void Init(MenuBar actionBar, CatModel rabbitModel, Item item)
    {
        this.actionBar = actionBar;
        this.rabbitModel = rabbitModel;
        this.item = item;

        // Init resets the count to 1, but the text changes only when Refresh is called.
        Size = 1;
        imageIcon.sprite = item.GetSprite();
		material = item.Get2DMaterial();
		if (material != null) {
			imageIcon.material = material;
		}
    }


    public void Refresh()
    {
		nbText.text = Size.ToString();
	}


    public Item GetItem()
    {
        return item;
    }
}
