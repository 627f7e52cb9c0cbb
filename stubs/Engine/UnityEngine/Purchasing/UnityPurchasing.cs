// Stand-in for Unity IAP's entry point: a store that initialises on the next frame and declines every purchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, builder);
            NextFrame.Run(() => listener.OnInitialized(store, store));
        }

        // The controller and its extensions. Nobody pays here: only test code completes a purchase,
        // by calling the listener's ProcessPurchase itself.
        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener _listener;

            public Store(IStoreListener listener, ConfigurationBuilder builder)
            {
                _listener = listener;
                List<Product> list = builder.products.ConvertAll(d => new Product(d));
                products = new ProductCollection(list);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                NextFrame.Run(() => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                NextFrame.Run(() => callback(false));
            }
        }
    }
}
