/*
 * Writes the "ABPR" query rows into an Excel workbook through the exAgent inherited from
 * BaseReport. The constructor reads the company name and fixes the ordered column list.
 * WriteExcelReport opens a template workbook, creates a dated file with a sheet named after the
 * current time, fills data from row 3 down, and then lets the base class finish for the requested
 * file type.
 */
using ReflectionStudio.Core.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;


namespace WPFExcelReport
{
    public class ABPRReport : BaseReport
    {
        string strCompany = "ZENVAREL";
        string strExcelFile = "";
        string sheetName = "";
        String Standard = "ABPR";
        string filePath = @"C:\intex.w\Report\ZENVAREL\ZENVARELStandard.xls";

        public ABPRReport()
        {
        }

        public ABPRReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            // Both "Company" and "ExcelFile" must be present, or the dictionary indexer throws.
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            strExcelFile = "ZENVAREL\\ZENVARELStandard.xls";

            // List order sets spreadsheet column order, starting at column 1; names must match the
            // result columns.
            columns.Add("ORDERNO");
            columns.Add("ABPNEUDAT");
            columns.Add("ORDERTYPE");
            columns.Add("STATUS");
            columns.Add("ARTICLE");
            columns.Add("FACTORY");
            columns.Add("PRICE");
            columns.Add("ARMRKM1");
            columns.Add("WERT1");
            columns.Add("ARMRKM2");
            columns.Add("WERT2");
           


        }

        /// <summary>
        /// ix walks rows and iy walks columns. With xStart 3 and 11 columns, the first row fills
        /// cells (3,1) to (3,11). An exception is logged and stops filling the remaining rows.
        /// </summary>
        public void FillInExcelData(ArrayList columns, DataSet setSoruce, int xStart = 2, int yStart = 1)
        {
            try
            {
                int ix = xStart;
                int iy;
                DataTable dt = setSoruce.Tables["ABPR"];

                foreach (DataRow dr in dt.Rows)
                {
                    iy = yStart;
                    foreach (String strItem in columns)
                    {
                        exAgent.SetCellValue(ix, iy, dr[strItem].ToString(), false);
                        iy++;
                    }
                    ix++;
                }

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

        }

        /// <summary>
        /// Scans rows 5 to 26 over columns 6 to 7 and hides each row whose trimmed range value is
        /// exactly "0".
        /// </summary>
        private void HideNullRows()
        {
            try
            {
                int counterNull = 0;
                object varTemp = exAgent.GetCellValue(1, 1);

                const int SRowISO = 5;
                const int ERowISO = 26;
                const int SColISO = 6;
                const int EColISO = 7;

                for (int i = SRowISO; i <= ERowISO; i++)
                {
                    varTemp = exAgent.GetRangeValue(i, i, SColISO, EColISO).Trim();
                    if ((string)varTemp == "0")
                    {
                        counterNull++;
                        exAgent.HideRows(i, SColISO, i, EColISO);
                    }
                }

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

        }

        public override void WriteExcelReport(string fileType)
        {
            string fileName = "";
            string sheetName = "";
            string sheetTemp = "ABPR";
            // Overrides the template chosen in the constructor; the template path is built from
            // this value.
            strExcelFile = "ZENVAREL\\ZENVARELInventory.xls";

            string filePath = @"C:\intex.w\Report\" + strExcelFile;

            exAgent.Open(filePath);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;

            string timeStr = DateTime.Now.ToString("yyyyMMdd");
            fileName = "Warehouse\\订单单价" + timeStr + ".xls";

            // The sheet name is the short time with colons removed, so 14:05 gives 1405.
            sheetName = DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(fileName, sheetTemp, sheetName, "", "");

            // Starting at row 3 leaves rows 1 and 2 above the data.
            FillInExcelData(columns, dsSource, 3);

            base.WriteExcelReport(fileType);

        }


    }
}
