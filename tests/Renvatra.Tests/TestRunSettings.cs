// The engine keeps per-game state in statics (event buses, the current game): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
