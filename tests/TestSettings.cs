// The tests show forms and answer modal dialogs with timers: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
