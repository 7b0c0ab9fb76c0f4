/*
 * Sets up the ABPR document with a database connection, the report service client, a company and a
 * template path, then shows it in a window. A list of the selected row's values sits on the right
 * and a status line, fed by status events, sits at the bottom.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ReflectionStudio.Classes;
using ReflectionStudio.Core.Classes;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    /// <summary>
    /// The start: the ABPR document in a window, with a status line and the selected row's values.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// WPF windows and controls need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            ABPR document = new ABPR();
            document.SetUp(new Dictionary<string, object>
            {
                { "OracleDB", new OracleConnection() },
                { "proxy", new IntexReptServBLClient() },
                { "Company", "ZENVAREL" },
                { "ExcelFile", "ZENVAREL\\ZENVARELInventory.xls" },
            });

            TextBlock status = new TextBlock();
            // Each status message replaces the previous text, and the event's type is ignored.
            EventDispatcher.Instance.StatusChanged += (message, type) => status.Text = message;
            ListBox selectedRow = new ListBox { Width = 200 };
            // The path goes through PropertyContext.Row.ItemArray, so the list fills only once
            // PropertyContext holds an object with a Row property, such as a DataRowView. Until
            // then the list stays empty.
            selectedRow.SetBinding(ItemsControl.ItemsSourceProperty,
                new Binding("PropertyContext.Row.ItemArray") { Source = BindingView.Instance });

            DockPanel panel = new DockPanel();
            // A DockPanel's last child fills the space that is left, so the document, added last,
            // takes the centre.
            DockPanel.SetDock(status, Dock.Bottom);
            DockPanel.SetDock(selectedRow, Dock.Right);
            panel.Children.Add(status);
            panel.Children.Add(selectedRow);
            panel.Children.Add(document);
            new Application().Run(new Window { Title = document.Title, Content = panel });
        }
    }
}
