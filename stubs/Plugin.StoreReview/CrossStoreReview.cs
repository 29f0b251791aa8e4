// Stand-in for Plugin.StoreReview: the app store's review page, which the host only announces.
using System;

namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        void OpenStoreReviewPage(string appId);
    }

    public class CrossStoreReview : IStoreReview
    {
        public static IStoreReview Current { get; } = new CrossStoreReview();

        public void OpenStoreReviewPage(string appId)
        {
            Console.WriteLine($"[store] review page of app {appId}");
        }
    }
}
