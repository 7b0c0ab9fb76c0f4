/*
 * Oracle data access for the order price view. GetRawData escapes the filter values, builds one
 * SQL statement joining abpr with abpos and sends it through the base class's Connect2Proxy. It
 * then names the first returned table "ABPR" and re-decodes the FACTORY text. BuildGBBEW wraps
 * that call with status events and logs failures instead of throwing, so callers get an empty
 * DataSet on error. OracleDB and proxy must be assigned before querying, as ABPR does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Events;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using ReflectionStudio.Core.Classes;
using ExcelX.ExcelLib;

namespace WPFExcelReport
{
    public class ABPRData : BaseFunction
    {
        public ABPRData()
        {
        }
        /// <summary>
        /// ABPR uses this overload when it needs the exAgent provided by the base class.
        /// </summary>
        public ABPRData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {

        }

        #region BUILD ORDER LIST with RAW DATA
        public DataSet GetRawData(DataRow dwABPOS)
        {

            DataSet setResult = new DataSet();
            DataSet ds = new DataSet();
             DataTable dt = null;

            // Doubling single quotes lets the values sit inside SQL string literals; O'K becomes
            // O''K.
            String ORDERNO = dwABPOS["ORDERNO"].ToString().Trim().Replace("'", "''");
            String FDATE = dwABPOS["FDATE"].ToString().Trim().Replace("'", "''");
            String EDATE = dwABPOS["EDATE"].ToString().Trim().Replace("'", "''");

            try
            {
                

                OracleCommand TZCommand = OracleDB.CreateCommand();
                // ORDERNO is built as prefix-lfd-pos with to_number dropping leading zeros, e.g.
                // FB, 000123, 010 gives FB-123-10. The filter compares against the same
                // expression, so users must type that form. FDATE and EDATE are compared to
                // abpneudat as strings, so they must share its stored format. PRICE and the two
                // wert columns are scaled down by 1000.
                TZCommand.CommandText =
                     " select araufkrs||'-'||to_number(arauflfd)||'-'||to_number(araufpos) AS ORDERNO,  "
                   + " b.abpneudat,"
                   + "DECODE(ARAUFKRS,'FB','finishing bulk','FS','finishing sample','WB','weaving bulk','WS','weaving sample', " 
                   + " 'DB','yarn dyeing bulk','DS','yarn dyeing sample','CB','winding bulk','CS','winding sample', " 
                   + " 'FR','rework finishing','GR','rework greige','XB','repair','SB','sizing bulk', " 
                   + " 'SS','sizing sample','UNKNOWN') AS ORDERTYPE, " 
                   + " decode(b.abperlkz,'J','FINISHED',decode(b.abpgessta,'TE','TIMING','RU','WORKING', " 
                   + " 'SP','BLOCK','FR','FINISHED',b.abpgessta)) AS STATUS, " 
                   + " trim(b.abpart)||'-'||trim(b.abpfarbe)||'-'||trim(b.abpvar) as article, " 
                   + " (select DISTINCT TRIM(D.LSNAME1) from ABFOLGE C,LIEFDAT D  "
                   + "  WHERE C.ABFMANDANT = D.LSMANDANT AND C.ABFLIEFNR = D.LSLIEFNR "
                   + " AND C.ABFMANDANT = A.ARMANDANT AND C.ABFAUFKRS = A.ARAUFKRS "
                   + " AND C.ABFAUFLFD = A.ARAUFLFD AND C.ABFAUFPOS = A.ARAUFPOS "
                   + " AND C.ABFLIEFNR NOT IN ('        ','00000000')) AS FACTORY, " 
                   + " arwert/1000 AS PRICE,armrkm1,armwert1*0.001 as wert1,armrkm2,armwert2*0.001 as wert2 "
                   + " from abpr a,abpos b "
                   + " where a.armandant =  b.abpmandant "
                   + " and a.araufkrs = b.abpaufkrs and a.arauflfd = b.abpauflfd "
                   + " and a.araufpos = b.abpaufpos " 
                   + " and a.arafolge = '000' and a.araufkrs NOT IN ('PB','  ','QP') "
                    + "  AND (araufkrs||'-'||to_number(arauflfd)||'-'||to_number(araufpos) = '"
                    + ORDERNO + "'"
                   + "    OR '" + ORDERNO + "' IS NULL ) "                
                   + "  and b.abpneudat >= '" + FDATE 
                   + "' AND b.ABPNEUDAT <= '" + EDATE + "' "
                   + " ";               


                ds = Connect2Proxy(TZCommand);

                // With no table returned, nothing is renamed, and an empty set is merged.
                if (ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                    dt.TableName = "ABPR";
                    string strValue = "";
                    byte[] bytes;
                    string strDescript;
                    foreach (DataRow row in dt.Rows)
                    {
                        strValue = "FACTORY";
                        // The stored text is turned back into its raw bytes through ISO-8859-1 and
                        // read again as GB2312, so Chinese factory names become readable. A DBNull
                        // value becomes an empty string.
                        bytes = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(row[strValue].ToString().Trim());
                        strDescript = System.Text.Encoding.GetEncoding("gb2312").GetString(bytes);
                        row[strValue] = strDescript;

                    }
                }

                // Accepting changes marks the rewritten FACTORY values as unchanged before the
                // merge into the caller's set.
                ds.AcceptChanges();
                setResult.Merge(ds);


            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
                // Rethrown so BuildGBBEW's handler logs it and returns the empty set.
                throw;
            }

            return setResult;
        }



        /// <summary>
        /// Raises a start status, then the completion status only on success; on failure the
        /// exception is logged and an empty DataSet comes back.
        /// </summary>
        public DataSet BuildGBBEW(DataRow dwUI)
        {
            string message = "查询完成";
            DataSet setResult = new DataSet();
            DataSet dsResult = new DataSet();
            try
            {
                //数据形成
                EventDispatcher.Instance.RaiseStatus("查询开始", StatusEventType.Work);
                dsResult = GetRawData(dwUI);
                setResult.Merge(dsResult);
                EventDispatcher.Instance.RaiseStatus(message, StatusEventType.Warning);


            }
            catch (Exception ex)
            {
                Tracer.Error(ABPOS + ex.StackTrace, ex);
            }
            return setResult;
        }
   

        #endregion

    }
}
