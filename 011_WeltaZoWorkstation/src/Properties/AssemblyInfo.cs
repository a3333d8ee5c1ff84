using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TELMELIN")]
[assembly: InternalsVisibleTo("WeltaZo.Tests")]
