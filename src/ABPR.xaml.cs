/*
 * A WPF document control for querying order price rows by order number and a date range, showing
 * the results in a grid and exporting them to Excel. SetUp must run first: it takes the Oracle
 * connection and the service proxy from the parameter dictionary, and it builds the one-row filter
 * table. Window_Loaded then fetches the shared INTEXDataSet resource. A query fills the filter
 * row, runs ABPRData.BuildGBBEW, merges the result into that resource and binds the grid to its
 * "ABPR" table. Report generation later reads the same dataset, so it exports whatever the last
 * query left there.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ReflectionStudio.Core.Classes;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Helpers;
using ReflectionStudio.Classes;
using System.Diagnostics;
using System.Windows.Interop;
using ExcelX.ExcelLib;
using Labs.Filtering;
using System.ComponentModel;



namespace WPFExcelReport
{
    /// <summary>
    /// ABPR.xaml 的交互逻辑
    /// </summary>
    public partial class ABPR : ReflectionStudio.Components.UserControls.DocumentBase
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        /// <summary>
        /// Kept from SetUp because GenerateReport passes the same dictionary to the Excel data and
        /// report objects.
        /// </summary>
        Dictionary<string, object> dicParamater = null;
        public ReflectionStudio.Core.Database.INTEXDataSet setUI;
        ABPRData m_Data;
        /// <summary>
        /// Separate data object built per report with the parameter dictionary, whose exAgent the
        /// report writes through.
        /// </summary>
        ABPRData m_DataX;
        public DataSet setResult;
        private DataRow dwUI;
        private ABPRReport m_rpt;
        private bool flagRegenerateLastMonthData = false;

        int ThreadCount = 0; //线程
        /// <summary>
        /// Reset to zero at the start of every query.
        /// </summary>
        int finishedcount = 0;//已生成个数
        int totalrecord = 0;   //总个数

        public OracleCommand orlReadCommand = new OracleCommand();


        ExcelX.ExcelLib.ExcelAgent m_exAgent;
  
        private DataSet setANINFOR = new DataSet();

        /// <summary>
        /// Holds only the column layout ORDERNO, FDATE, EDATE for the filter row.
        /// </summary>
        private DataTable tableUI;

        private string LASTINVDATE = "";

        /// <summary>
        /// Text from the date pickers; an empty value means no bound was chosen, and the query then
        /// substitutes a wide default.
        /// </summary>
        private string frominspectiondate = "";
        private string endinspectiondate = "";

        public ABPR()
        {
            InitializeComponent();
            this.Name = "订单单价";
            this.Title = "订单单价";

        }

        /// <summary>
        /// Expects "OracleDB" and "proxy" entries in the dictionary. A missing key or wrong type
        /// throws, and the exception is only logged, so later fields stay unset.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            try
            {
                base.SetUp(dicParamater);
                this.InitializeComponent();
                this.dicParamater = dicParamater;

                OracleDB = (OracleConnection)dicParamater["OracleDB"];
                proxy = (IntexReptServBLClient)dicParamater["proxy"];

                this.m_Data = new ABPRData();
                this.m_Data.OracleDB = OracleDB;
                this.m_Data.proxy = proxy;

                #region Build the table and row fronm UI
                this.tableUI = new DataTable("TableUI");
                this.tableUI.Columns.Add("ORDERNO", typeof(string));
                this.tableUI.Columns.Add("FDATE", typeof(string));
                this.tableUI.Columns.Add("EDATE", typeof(string));

                // dwUI is never added to tableUI; it is a detached row that only carries typed
                // filter values to the data layer.
                this.dwUI = this.tableUI.NewRow();
                #endregion
                flagRegenerateLastMonthData = false;

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                finishedcount = 0;
                // Clearing and accepting changes empties setUI so the merge below shows only this
                // query's rows. setUI is assigned in Window_Loaded, so a query before loading
                // fails into the catch.
                setUI.Clear();
                setUI.AcceptChanges();
                string _FROM_INSPECTION_DATE = frominspectiondate;
                string _END_INSPECTION_DATE = endinspectiondate;
                // Each empty bound gets a far-past or far-future default, so the SQL range
                // comparison always has both ends; choosing only a start date yields start to far
                // future.
                if (_FROM_INSPECTION_DATE == "")
                    _FROM_INSPECTION_DATE = "20000101";
                if (_END_INSPECTION_DATE == "")
                    _END_INSPECTION_DATE = "29990101";

                this.dwUI["FDATE"] = _FROM_INSPECTION_DATE;
                this.dwUI["EDATE"] = _END_INSPECTION_DATE;
                // An empty order number matches all orders, because the SQL's IS NULL branch is
                // true when Oracle reads the empty literal as NULL.
                this.dwUI["ORDERNO"] = this.ORDERNO.Text.Trim();                

                using (new LongOperation(this, "读取符合条件的记录"))
                {
                    this.setResult = m_Data.BuildGBBEW(this.dwUI);
                    this.setUI.Merge(this.setResult);
                    // The table name "ABPR" is assigned by GetRawData; without a returned table
                    // this binds to null.
                    this.MasterDg.DataContext = setUI.Tables["ABPR"];
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.dateChooser = (DatePicker)this.FindName("DateChooser");

                setUI = (INTEXDataSet)this.TryFindResource("iNTEXDataSet");
                // Recreated here because Window_Loaded may run after SetUp has already made one.
                this.dwUI = this.tableUI.NewRow();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        public void ItemsControls_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataRowView row = null;
            try
            {
                // Only the first newly selected row becomes the shared property context;
                // deselection alone leaves it unchanged.
                if (e.AddedItems.Count > 0)
                {
                    row = e.AddedItems[0] as DataRowView;
                    BindingView.Instance.PropertyContext = row;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnReport_Click(object sender, RoutedEventArgs e) //生成报表
        {
            try
            {
         
                string PrintType = "JustExcel";
                GenerateReport(PrintType);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Builds a fresh data object with the dictionary to obtain an Excel agent, hides the Excel
        /// window, and gives the report that agent plus setUI as its source. Running this before
        /// any query exports an empty or missing ABPR table.
        /// </summary>
        public void GenerateReport(string PrintType)
        {
            using (new ReflectionStudio.Core.Helpers.LongOperation(this, "读取符合条件的记录"))
            {
                m_DataX = new ABPRData(dicParamater);
                ((Microsoft.Office.Interop.Excel._Application)m_DataX.exAgent._app).Visible = false;
                m_DataX.OracleDB = this.OracleDB;
                m_DataX.proxy = this.proxy;
                m_rpt = new ABPRReport(dicParamater);
                m_rpt.dsSource = setUI;
                m_rpt.PrintType = PrintType;
                m_rpt.exAgent = m_DataX.exAgent;
                m_rpt.WriteExcelReport("EXCEL");
            }



        }

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
        }

        #region  data changed
        private void FROM_INSPECTION_DATE_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Cleared first so that if GetDate throws, the bound stays empty and the query
                // falls back to its default.
                frominspectiondate = "";
                frominspectiondate = m_Data.GetDate(sender);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void END_INSPECTION_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                endinspectiondate="";

                endinspectiondate = m_Data.GetDate(sender);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
#endregion

        private void btnRegenerateLastInv_Click(object sender, RoutedEventArgs e)
        {
            // The flag is raised only for the duration of the synchronous query call; the query
            // ignores its null sender and arguments.
            flagRegenerateLastMonthData = true;
            btnQuery_Click(null, null);
            flagRegenerateLastMonthData = false;
        }
    }
}
