// Stand-in for Excel's interop types (Microsoft.Office.Interop.Excel): Excel is a host program,
// and no registry here serves its interop assembly. ExcelAgent does the workbook's work through NPOI.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        bool Visible { get; set; }
    }

    public class Application : _Application
    {
        public bool Visible { get; set; }
    }
}
