// Stand-in assembly attributes: lets the host and the tests read the stand-ins' internal records.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Tests")]
