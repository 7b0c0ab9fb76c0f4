/*
 * A DataGrid subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
