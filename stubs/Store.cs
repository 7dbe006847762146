// Stand-in for the app store's billing service. It answers every purchase unpaid; only a test's own
// call may set AnswersPaid.
using System;

namespace Billing
{
    public static class Store
    {
        public static bool AnswersPaid;

        public static bool Purchase(string sku)
        {
            Console.WriteLine("Store: purchase of " + sku + (AnswersPaid ? " paid" : " not paid"));
            return AnswersPaid;
        }
    }
}
