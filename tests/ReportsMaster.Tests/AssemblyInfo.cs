// Parallel WinForms tests crash Mono.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
