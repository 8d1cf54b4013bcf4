using Xunit;

// The game keeps its state in statics and one engine loop: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
