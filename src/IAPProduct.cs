/*
 * Plain product record that IAPAndroid fills from the store's SKU data.
 */
using System;
using UnityEngine;

[Serializable]
public class IAPProduct {
    public string identifier;
    public string title;
    public string price;
    public string currencyCode;
    public string formattedPrice;
}
