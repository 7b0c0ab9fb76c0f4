using System.Data;

namespace ReflectionStudio.Core.Database
{
    /// <summary>
    /// The data set a document merges its query results into.
    /// </summary>
    public class INTEXDataSet : DataSet
    {
    }
}
