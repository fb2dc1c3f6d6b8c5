using Xunit;

// The IDE's managers are single instances and its forms belong to one thread, so tests run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
