using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("WeltaZo.Tests")]
