using Xunit;

// The engine stand-in keeps the scene, time and input in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
