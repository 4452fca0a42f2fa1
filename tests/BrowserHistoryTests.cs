/*
 * Checks that BrowserHistory walks its addresses as one chain: GetPreviousNaviagtedUri steps back
 * from the newest, GetNextNavigationUri steps forward, and each gives null past its end. Walk
 * calls one of them a fixed number of times and collects the answers in order.
 */
using Xunit;

namespace Test
{
    public class BrowserHistoryTests
    {
        [Fact]
        public void WalksBackToTheFirstAddressThenForwardToTheLast()
        {
            var history = new BrowserHistory("tab");
            history.AddBrowsedUri("A");
            history.AddBrowsedUri("B");
            history.AddBrowsedUri("C");

            // The back walk ends on null just before A, so the forward walk that follows starts
            // again at A.
            Assert.Equal(new[] { "C", "B", "A", null }, Walk(history.GetPreviousNaviagtedUri));
            Assert.Equal(new[] { "A", "B", "C", null }, Walk(history.GetNextNavigationUri));
        }

        [Fact]
        public void EmptyHistoryWalksNowhere()
        {
            var history = new BrowserHistory("tab");

            Assert.Null(history.GetPreviousNaviagtedUri());
            Assert.Null(history.GetNextNavigationUri());
        }

        [Fact]
        public void AddressAddedAfterWalkingBackReplacesTheForwardLink()
        {
            var history = new BrowserHistory("tab");
            history.AddBrowsedUri("A");
            history.AddBrowsedUri("B");
            Assert.Equal(new[] { "B", "A", null }, Walk(history.GetPreviousNaviagtedUri, 3));

            // Added while the walk stands at A, C takes B's place after A, so B is reached neither
            // way.
            history.AddBrowsedUri("C");

            Assert.Equal(new[] { "C", "A", null }, Walk(history.GetPreviousNaviagtedUri, 3));
            Assert.Equal(new[] { "A", "C", null }, Walk(history.GetNextNavigationUri, 3));
        }

        private static string[] Walk(System.Func<string> step, int steps = 4)
        {
            var uris = new string[steps];
            for (int i = 0; i < steps; i++)
                uris[i] = step();
            return uris;
        }
    }
}
