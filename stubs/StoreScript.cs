// Stand-in for the in-app billing store: every purchase is answered unpaid (FailPurchase_Event).
// Only a test's own call to AnswerPaidForTest makes it answer paid.
using System;
using UnityEngine;

public class StoreScript : MonoBehaviour
{
	static bool paid;

	public event Action<string> SuccessfullPurchase_Event;
	public event Action FailPurchase_Event;

	public static void AnswerPaidForTest(bool answerPaid) { paid = answerPaid; }

	public void PurchaseProduct(string productId)
	{
		print("Store: purchase " + productId + (paid ? " paid" : " not paid"));
		if (paid) { if (SuccessfullPurchase_Event != null) SuccessfullPurchase_Event(productId); }
		else if (FailPurchase_Event != null) FailPurchase_Event();
	}
}
