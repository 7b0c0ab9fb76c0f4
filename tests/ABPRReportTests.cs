/*
 * Tests ABPRReport.WriteExcelReport. It makes a new temp folder, copies the template there and
 * makes it the current directory. It then builds a two-row ABPR table, writes the report, and
 * opens the saved workbook to check the caption row and both data rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WPFExcelReport;
using Xunit;

public class ABPRReportTests
{
    [Fact]
    public void ReportWritesTheRowsUnderTheTemplateCaptions()
    {
        string work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(work);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZENVARELInventory.xls"),
            Path.Combine(work, @"C:\intex.w\Report\ZENVAREL\ZENVARELInventory.xls"));
        // The saved file's path is resolved against the current directory, so the output lands
        // inside the temp folder that is searched below.
        Directory.SetCurrentDirectory(work);

        DataSet setUI = new DataSet();
        DataTable abpr = setUI.Tables.Add("ABPR");
        // This order is the column order expected in the sheet, and row() reads exactly this many
        // cells.
        string[] columns = { "ORDERNO", "abpneudat", "ORDERTYPE", "STATUS", "article", "FACTORY", "PRICE", "armrkm1", "wert1", "armrkm2", "wert2" };
        foreach (string column in columns)
            abpr.Columns.Add(column);
        abpr.Rows.Add("FB-123-1", "20261205", "finishing bulk", "WORKING", "ART-RED-01", "染厂", "12.345", "AB", "1", "CD", "2");
        abpr.Rows.Add("WS-124-2", "20261130", "weaving sample", "FINISHED", "ART-RED-01", "染厂", "0.5", "AB", "1", "CD", "2");

        Dictionary<string, object> dicParamater = new Dictionary<string, object> { { "Company", "ZENVAREL" }, { "ExcelFile", "" } };
        ABPRData data = new ABPRData(dicParamater);
        ((_Application)data.exAgent._app).Visible = false;
        // The report uses the data object's ExcelAgent, so both share one workbook.
        ABPRReport report = new ABPRReport(dicParamater) { dsSource = setUI, PrintType = "JustExcel", exAgent = data.exAgent };
        report.WriteExcelReport("EXCEL");

        // Searches all subfolders for the one .xls whose name contains the given text. Single
        // fails when there are none or more than one.
        string saved = Directory.GetFiles(work, "*订单单价*.xls", SearchOption.AllDirectories).Single();
        ISheet sheet;
        using (FileStream stream = File.OpenRead(saved))
            sheet = new HSSFWorkbook(stream).GetSheetAt(1);
        // Reads cells 0 to 10 of a 0-based row as text, and throws if a row or cell is missing.
        Func<int, string[]> row = index => Enumerable.Range(0, columns.Length).Select(col => sheet.GetRow(index).GetCell(col).ToString()).ToArray();
        // The 0-based row 1 is Excel's row 2, which holds the caption. Data follows at 0-based
        // rows 2 and 3.
        Assert.Equal("订单号", row(1)[0]);
        // Columns added without a type are strings, so each ItemArray compares equal to the cells'
        // text.
        Assert.Equal(abpr.Rows[0].ItemArray, row(2));
        Assert.Equal(abpr.Rows[1].ItemArray, row(3));
    }
}
