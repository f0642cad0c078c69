// The server stand-in keeps one in-memory database per process: tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
