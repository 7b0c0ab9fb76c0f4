using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Controls;
using ExcelX.ExcelLib;
using ReflectionStudio.Core.Classes;

namespace WPFExcelReport
{
    /// <summary>
    /// Base of a document's data class: the database, the report service and the workbook it works with.
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public ExcelAgent exAgent;
        public string ABPOS = "ABPOS: ";

        public BaseFunction()
        {
        }

        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }

        /// <summary>
        /// The report service runs the command's SQL and returns its result.
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand command)
        {
            return proxy.RunSQL(command.CommandText);
        }

        /// <summary>
        /// The date picked in the DatePicker as yyyyMMdd, "" when none.
        /// </summary>
        public string GetDate(object sender)
        {
            DateTime? date = ((DatePicker)sender).SelectedDate;
            return date.HasValue ? date.Value.ToString("yyyyMMdd") : "";
        }
    }
}
