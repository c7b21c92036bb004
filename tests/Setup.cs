using Xunit;

// Unity's state is global, so the scenes run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]
