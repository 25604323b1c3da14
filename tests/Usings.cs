global using Xunit;

// The tests share one running site and database per site: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
