// Stand-in for FastReport (a commercial report library, not served by this machine's NuGet),
// written from the project's callers: the data registered with a report.
using System.Collections;
using System.Linq;

namespace FastReport.Data;

public enum BOConverterFlags { None = 0, AllowFields = 1 }

/// <summary>Registered data; a band prints its rows only when enabled, as the callers do.</summary>
public class DataSourceBase
{
    internal string Name;
    internal IEnumerable Rows;

    public bool Enabled { get; set; }

    internal object FirstRow => Rows?.Cast<object>().FirstOrDefault();
}
