using Xunit;

// The engine stand-in keeps one scene and one frame loop per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
