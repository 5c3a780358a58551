using Xunit;

// Windows Forms under Mono is safest with one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
