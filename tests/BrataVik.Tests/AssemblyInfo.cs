// The add-in keeps singletons and files under %APPDATA%, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
