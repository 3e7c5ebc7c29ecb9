using Xunit;

// The forms share Windows Forms' state and the stand-ins share the card reader: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
