using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Osprey.Tests")]
