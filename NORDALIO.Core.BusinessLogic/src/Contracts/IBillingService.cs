using System.Threading.Tasks;

namespace NORDALIO.Core.BusinessLogic.Services.Contracts
{
    /// <summary>
    /// The device's store.
    /// </summary>
    public interface IBillingService
    {
        /// <returns>The purchase's token, or null when nothing was paid.</returns>
        Task<string> PurchaseAsync(string productId);
    }
}
