// Stand-in for the store billing the points packs are bought through: not rebuilt; it answers unpaid unless a test sets AnswerPaid.
using System;
using UnityEngine;

namespace Stores
{
    public static class Store
    {
        public static bool AnswerPaid;

        public static void Purchase(string productId, Action<bool> onResult)
        {
            Debug.Log("Store: purchase " + productId + (AnswerPaid ? " paid" : " not paid"));
            if (onResult != null) onResult(AnswerPaid);
        }
    }
}
