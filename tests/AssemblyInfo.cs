using Xunit;

// The stand-in engine is one process-wide player: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
