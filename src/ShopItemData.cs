/*
 * A plain holder that pairs a shop item's ID with its price, kept as a string.
 */
using System;
using UnityEngine;

public class ShopItemData
{
    private string itemID;
    private string itemPrice;

    public String ItemID
    {
        get { return itemID; }
        set { itemID = value; }
    }

    public String ItemPrice
    {
        get { return itemPrice; }
        set { itemPrice = value; }
    }
}
