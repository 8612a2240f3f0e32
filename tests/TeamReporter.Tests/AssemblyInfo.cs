using Xunit;

// Xamarin.Forms keeps global state (the platform services, the current application): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
