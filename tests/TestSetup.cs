using Xunit;

// The parts keep their state in one Data folder beside the test assembly and in static managers: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
