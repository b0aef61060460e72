using Xunit;

// The game keeps its state in static singletons and one engine loop, as Unity games do: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
