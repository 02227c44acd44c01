using Xunit;

// The app keeps static state (App.Game, Application.Current, the settings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
