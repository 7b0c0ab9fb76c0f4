/*
 * Loads an .xls workbook with NPOI, copies a template sheet within it, reads and writes cells on
 * the current sheet by 1-based row and column, and saves the workbook to a new path. Open must
 * come first, and CreateNewSheet must come before Save because it sets the save path. The current
 * sheet is the first one after Open and the copy after CreateNewSheet. Rows and cells that don't
 * exist yet are created when first touched, so reads also add them to the sheet.
 */
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelX.ExcelLib
{
    /// <summary>
    /// Fills an .xls workbook made from a template sheet. Rows and columns count from 1, as in Excel.
    /// </summary>
    public class ExcelAgent
    {
        public object _app = new Microsoft.Office.Interop.Excel.Application();
        public string Company;
        public string strExcelFile;

        private HSSFWorkbook workbook;
        private ISheet sheet;
        private string fileName;

        public void Open(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                workbook = new HSSFWorkbook(stream);
            }
            sheet = workbook.GetSheetAt(0);
        }

        /// <summary>
        /// Copies sheet sheetTemp as sheetName and works on the copy; the workbook is saved as fileName.
        /// </summary>
        public void CreateNewSheet(string fileName, string sheetTemp, string sheetName, string unused1, string unused2)
        {
            this.fileName = fileName;
            // CloneSheet appends the copy after the existing sheets, so with a one-sheet workbook
            // the copy becomes index 1. It is then renamed by looking up its own index.
            sheet = workbook.CloneSheet(workbook.GetSheetIndex(sheetTemp));
            workbook.SetSheetName(workbook.GetSheetIndex(sheet), sheetName);
        }

        public void SetCellValue(int row, int col, string value, bool isFormula)
        {
            if (isFormula)
                Cell(row, col).SetCellFormula(value);
            else
                Cell(row, col).SetCellValue(value);
        }

        public object GetCellValue(int row, int col)
        {
            // Returns the cell's text form, not a typed value. A cell that did not exist is
            // created here and reads as empty.
            return Cell(row, col).ToString();
        }

        public string GetRangeValue(int row1, int row2, int col1, int col2)
        {
            StringBuilder text = new StringBuilder();
            // Both bounds are inclusive, and cells are joined row by row with no separator. For
            // example, cells "A" and "B" in row 1, columns 1 to 2, give "AB".
            for (int row = row1; row <= row2; row++)
                for (int col = col1; col <= col2; col++)
                    text.Append(Cell(row, col));
            return text.ToString();
        }

        public void HideRows(int row1, int col1, int row2, int col2)
        {
            // Hides each row from row1 to row2 inclusive by giving it zero height. Nothing happens
            // when row1 is greater than row2.
            for (int row = row1; row <= row2; row++)
                Row(row).ZeroHeight = true;
        }

        public void Save()
        {
            // A relative file name resolves against the current directory. The folder is created
            // first so that File.Create can write into a folder that does not exist yet.
            string path = Path.GetFullPath(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
            {
                workbook.Write(stream);
            }
        }

        private IRow Row(int row)
        {
            // Converts Excel's 1-based row to NPOI's 0-based index, so row 1 is index 0.
            return sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
        }

        private ICell Cell(int row, int col)
        {
            IRow cells = Row(row);
            return cells.GetCell(col - 1) ?? cells.CreateCell(col - 1);
        }
    }
}
