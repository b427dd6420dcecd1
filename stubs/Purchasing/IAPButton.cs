// Stand-in for Unity IAP (UnityEngine.Purchasing, a billing service): a click asks to buy and is
// answered unpaid, so nothing is bought. Only a test's own call of onPurchaseComplete completes a
// purchase.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class Product
    {
    }

    [RequireComponent(typeof(Button))]
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();

        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => Engine.Print("billing: " + productId + " not paid"));
        }
    }
}
