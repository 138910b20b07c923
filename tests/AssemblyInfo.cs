using Xunit;

// The engine stand-in is one global world, as the real engine is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
