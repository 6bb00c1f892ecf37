// The app keeps state in statics (navigation parameters, localization, the container): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
