using Xunit;

// Windows Forms and GDI+ under Mono are not safe to drive from several threads at once: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
