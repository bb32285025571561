/*
 * Polls a button each frame and, on a click, asks the Soomla store to restore previous
 * transactions.
 */
using UnityEngine;
using Soomla.Store;

public class RestorePurchases : MonoBehaviour {

    public MouseClicked button;

    void Start()
    {
      
    }

    void Update()
    {
        if (button.IsMouseDown())
        {
            print("restore");
            SoomlaStore.RestoreTransactions();
        }
    }
}
