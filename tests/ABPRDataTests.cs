/*
 * Tests ABPRData.BuildGBBEW against the local MariaDB. It empties four tables, inserts three
 * orders and one factory name, then queries with an empty order number and with one order number,
 * checking the rows that land in the ABPR table.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using MySqlConnector;
using ReflectionStudio.Core.Classes;
using WPFExcelReport;
using Xunit;

public class ABPRDataTests
{
    static void Execute(MySqlConnection db, string sql, params object[] values)
    {
        MySqlCommand command = new MySqlCommand(sql, db);
        for (int i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("@p" + i, values[i]);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// One order is three rows, in abpr, abpos and abfolge, sharing the key '00', krs, lfd and pos.
    /// The abfolge row points to '00000007', the key of the liefdat row that the test adds.
    /// </summary>
    static void AddOrder(MySqlConnection db, string krs, string lfd, string pos, int date, string erlkz, string gessta, int wert)
    {
        Execute(db, "INSERT INTO abpr VALUES ('00', @p0, @p1, @p2, '000', @p3, 'AB', 1000, 'CD', 2000)", krs, lfd, pos, wert);
        Execute(db, "INSERT INTO abpos VALUES ('00', @p0, @p1, @p2, @p3, @p4, @p5, 'ART', 'RED', '01')", krs, lfd, pos, date, erlkz, gessta);
        Execute(db, "INSERT INTO abfolge VALUES ('00', @p0, @p1, @p2, '00000007')", krs, lfd, pos);
    }

    /// <summary>
    /// The date range runs from 20261101 to 20261231. Rows are sorted by ORDERNO because the
    /// query's own order is not asserted.
    /// </summary>
    static List<DataRow> Query(string orderNo)
    {
        ABPRData data = new ABPRData { OracleDB = new OracleConnection(), proxy = new IntexReptServBLClient() };
        DataTable tableUI = new DataTable("TableUI");
        tableUI.Columns.Add("ORDERNO", typeof(string));
        tableUI.Columns.Add("FDATE", typeof(string));
        tableUI.Columns.Add("EDATE", typeof(string));
        DataRow dwUI = tableUI.NewRow();
        dwUI["ORDERNO"] = orderNo;
        dwUI["FDATE"] = "20261101";
        dwUI["EDATE"] = "20261231";
        return data.BuildGBBEW(dwUI).Tables["ABPR"].Rows.Cast<DataRow>().OrderBy(row => row["ORDERNO"]).ToList();
    }

    [Fact]
    public void QueryListsTheOrdersInTheDateRange()
    {
        using (MySqlConnection db = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=intex;User ID=intex;Password=intex"))
        {
            db.Open();
            // Deleting first means every run starts from exactly the rows added below.
            foreach (string table in new[] { "abpr", "abpos", "abfolge", "liefdat" })
                Execute(db, "DELETE FROM " + table);
            // The dates 20261205 and 20261130 fall inside the range, while 20250101 falls outside
            // it, so two rows are expected. Erlkz "N" and "J" are expected to map to WORKING and
            // FINISHED.
            AddOrder(db, "FB", "000123", "001", 20261205, "N", "RU", 12345);
            AddOrder(db, "WS", "000124", "002", 20261130, "J", "RU", 500);
            AddOrder(db, "FB", "000125", "001", 20250101, "N", "RU", 100);
            // The name is stored as its GB2312 bytes, each read as one ISO-8859-1 character, so
            // the column holds the raw bytes. The assertion on FACTORY expects the query to turn
            // them back into the original text.
            byte[] gb2312 = Encoding.GetEncoding("gb2312").GetBytes("染厂");
            Execute(db, "INSERT INTO liefdat VALUES ('00', '00000007', @p0)", Encoding.GetEncoding("ISO-8859-1").GetString(gb2312));
        }

        List<DataRow> rows = Query("");
        // krs, lfd and pos combine into the order number with their leading zeros dropped, so
        // "FB", "000123" and "001" give "FB-123-1".
        Assert.Equal(new[] { "FB-123-1", "WS-124-2" }, rows.Select(row => row["ORDERNO"].ToString()));
        Assert.Equal(new[] { "finishing bulk", "weaving sample" }, rows.Select(row => row["ORDERTYPE"].ToString()));
        Assert.Equal(new[] { "WORKING", "FINISHED" }, rows.Select(row => row["STATUS"].ToString()));
        Assert.Equal("ART-RED-01", rows[0]["ARTICLE"]);
        Assert.Equal("染厂", rows[0]["FACTORY"]);
        // The value 12345 stored in abpr is expected back as 12.345.
        Assert.Equal(12.345m, System.Convert.ToDecimal(rows[0]["PRICE"]));

        // A non-empty order number narrows the result to that single order.
        Assert.Equal("FB-123-1", Query("FB-123-1").Single()["ORDERNO"]);
    }
}
