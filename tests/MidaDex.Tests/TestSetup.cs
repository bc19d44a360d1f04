using Xunit;

// The controls and forms share one X display under Mono: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
