using System;
using ClientCore;
using Stores;
using UnityEngine;

/// <summary>
/// Buys in-app products by their GameIAP.tab id through the platform's store, and reports the
/// answer: onSuccess with the product's row when paid, onFail otherwise.
/// </summary>
public class IAPManager : TSingleton<IAPManager>
{
    private readonly GooglePlayStore _store = new GooglePlayStore();

    public void BuyProductID(string productId, Action<TableIAP> onSuccess, Action onFail)
    {
        int id;
        TableIAP row = int.TryParse(productId, out id) ? TSingleton<TableDB>.Singleton.IAPTable[id] : null;
        if (row == null)
        {
            Debug.LogError(StringUtils.LinkText("No IAP product [", productId, "]"));
            onFail();
            return;
        }
        _store.Buy(row.idGooglePlayStore, paid =>
        {
            if (paid)
                onSuccess(row);
            else
                onFail();
        });
    }
}
