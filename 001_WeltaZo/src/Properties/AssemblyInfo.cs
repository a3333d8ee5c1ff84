using System.Runtime.CompilerServices;

// The tests reach the core's internal classes.
[assembly: InternalsVisibleTo("WeltaZo.Tests")]
