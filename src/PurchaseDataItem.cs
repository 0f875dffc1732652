/*
 * A plain holder that pairs a purchase's order ID with the ID of the item bought.
 */
using System;
using UnityEngine;

public class PurchaseDataItem
{
    private string orderID;
    private string itemID;

    public String ItemID
    {
        get { return itemID; }
        set { itemID = value; }
    }

    public String OrderID
    {
        get { return orderID; }
        set { orderID = value; }
    }
}
