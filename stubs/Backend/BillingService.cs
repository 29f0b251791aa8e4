// Stand-in for the device's store. It answers unpaid: nothing can be bought here.
using System;
using System.Threading.Tasks;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace Backend
{
    public class BillingService : IBillingService
    {
        // Only a test sets this, to see what a paid purchase does.
        public bool AnswersPaid { get; set; }

        public Task<string> PurchaseAsync(string productId)
        {
            Console.WriteLine($"[store] purchase of {productId}: {(AnswersPaid ? "paid" : "not paid")}");
            return Task.FromResult(AnswersPaid ? Guid.NewGuid().ToString("N") : null);
        }
    }
}
