// The windows under test share one UI thread and one set of statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
