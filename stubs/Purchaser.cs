// Stand-in for the billing SDK (in-app purchases), which is not rebuilt: every purchase answers
// 0, not paid. Only a test's own call may set `paid`.
using System;
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public int paid = 0;

    public void DoIapPurchase(int product, Action<int> done)
    {
        Console.WriteLine("[billing] purchase " + product + (paid == 1 ? ": paid" : ": not paid"));
        done(paid);
    }
}
