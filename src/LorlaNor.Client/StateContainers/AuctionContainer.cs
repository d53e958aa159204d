/*
 * Keeps an in-memory set of auctions keyed by Id and raises OnChange whenever it adds an auction,
 * takes a bid or the clock ticks. A one-second timer removes auctions whose TimeLeft has reached
 * zero and then notifies, even when nothing was removed. Handlers can therefore run from the timer
 * callback.
 */
using System.Collections.Concurrent;
using LorlaNor.Shared.Models.Examples;

namespace LorlaNor.Client.StateContainers
{
    public class AuctionContainer : IAsyncDisposable
    {
        public event Action? OnChange;
        public ConcurrentDictionary<string, EX_AuctionModel> Auctions { get; } = new ConcurrentDictionary<string, EX_AuctionModel>();

        private Timer _timer;

        public AuctionContainer()
        {
            // Auction clock that ticks every second
            _timer = new Timer(AuctionClock, null, 1000, 1000);
        }

        private void AuctionClock(object state)
        {
            RemoveExpiredAuctions();
            NotifyStateChanged();
        }

        public bool TryAddAuction(EX_AuctionModel auction)
        {
            // A duplicate Id keeps the existing auction and returns false, yet OnChange still
            // fires.
            var result = Auctions.TryAdd(auction.Id, auction);
            NotifyStateChanged();
            return result;
        }

        public void RemoveExpiredAuctions()
        {
            // Expired auctions are collected into a list first and removed afterwards.
            var expiredAuctions = Auctions.Values
                .Where(a => a.TimeLeft <= 0)
                .ToList();

            foreach (var auction in expiredAuctions)
            {
                Auctions.TryRemove(auction.Id, out _);
            }
        }

        public void Bid(string auctionId)
        {
            // Unknown ids are ignored; each bid adds 0.50, so 10.00 becomes 10.50.
            if (Auctions.TryGetValue(auctionId, out var auction))
            {
                // This is just pretend. Actual bidding should not happen locally.
                auction.CurrentPrice += 0.50m;
                NotifyStateChanged();
            }
        }

        private void NotifyStateChanged() => OnChange?.Invoke();

        public async ValueTask DisposeAsync()
        {
            // Disposing the timer stops the clock and its removals.
            await _timer.DisposeAsync();
        }
    }
}
