// Stand-in for the app store's billing service (UnityEngine.Purchasing): it lists the products the game
// registers with their prices and answers every purchase unpaid. Only a test's own call
// (PayForTests) makes it answer paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreFront
    {
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        static bool pays;

        public static bool IsOpen => prices.Count > 0;

        public static void Register(string productId, string price) => prices[productId] = price;

        public static string GetPrice(string productId) => prices.TryGetValue(productId, out string price) ? price : "";

        /// <summary>Asks the store to sell a product; the answer is unpaid unless a test has set it to pay.</summary>
        public static void Purchase(string productId, Action<string, bool> result)
        {
            bool paid = pays && prices.ContainsKey(productId);
            Console.WriteLine("Store: " + productId + (paid ? " paid" : " not paid"));
            result(productId, paid);
        }

        /// <summary>For tests only: makes the store answer paid.</summary>
        public static void PayForTests(bool paid) => pays = paid;
    }
}
