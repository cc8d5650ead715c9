/*
 * Base for shop entries, holding the buy button, three text fields and a price; its default
 * ComputePrice returns 0 and its default Buy does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameShopItem : MonoBehaviour
{
    public Button BuyButton;

    public FarsiText NameText;
    public FarsiText AboutText;
    public FarsiText PriceText;

    protected int _price;

    public virtual int ComputePrice()
    {
        return 0;
    }

    public virtual void Buy()
    {
    }
}
