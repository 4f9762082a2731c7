/*
 * Declares the database-neutral operations each backend implements, plus one shared routine built
 * on them. GetCommonMenu runs three queries through the abstract ExecuteTable and ExecuteScalar,
 * packs the menu rows and two counts into a DataSet named INFO, and returns it as XML with its
 * schema embedded so the receiver can rebuild typed tables.
 */
using System;

using System.Data;
using System.Data.OracleClient;
using System.IO;

namespace Melralia.ERPiU.Net
{
    abstract class DACBase
    {
        public abstract bool ExecuteNonQuery(string pstr_Query, string pstr_Conn);
        public abstract object ExecuteScalar(string pstr_Query, string pstr_Conn);
        public abstract DataTable ExecuteTable(string pstr_Query, string pstr_Conn);
        public abstract bool ConnectionTest(string connectionstring);
        public abstract void ClearSDBCFGTable(string connectionstring);
        
        public abstract void InsertSDBCFGTable(string connectionstring, string mod_cnt, string mod_cnt_enc, string mod_dt, string taxreg);
        
        public abstract void InsertUG_DOWNFILETable(string connectionstring, string filename, int gubun, DateTime lastWriteTime);
        public abstract string GetDBInfo(string connectionstring);
        public string GetCommonMenu(string serial, string connectionstring)
        {
            // Doubling single quotes keeps the serial a valid string literal in the SELECT below,
            // where it is echoed as a constant SERIAL column on every menu row.
            string safeSerial = serial == null ? null : serial.Replace("'", "''");
            string query = string.Format("SELECT '{0}' SERIAL, C.ID_MENU, B.ID_DLL, B.ID_CLASS, C.CD_LOCATION, B.FG_TYPE, B.NM_KR, B.YN_CUSTOMER FROM MA_N_BASEMENU B INNER JOIN MA_N_COMMENU C ON B.ID_MENU = C.ID_MENU WHERE B.NO_SEQ = 1 ORDER BY C.CD_LOCATION ASC", safeSerial);
            string query2 = "SELECT COUNT(*) C FROM MA_COMPANY  WHERE YN_IMAGE = 'Y'";
            string queryAll = "SELECT COUNT(*) C FROM CM_CUSTOM_SCHEMA WHERE NODE = 'UseExclusiveImage' AND INNERTEXT = 'true'";
            DataTable commontable = this.ExecuteTable(query, connectionstring);
            object retCompany = this.ExecuteScalar(query2, connectionstring);
            object retAll = this.ExecuteScalar(queryAll, connectionstring);

            commontable.TableName = "MENU";

            DataTable result = new DataTable("COMPANY_IMAGE");
            result.Columns.Add("ALL", typeof(int));
            result.Columns.Add("COMPANY", typeof(int));

            DataRow row = result.NewRow();

            // The Oracle provider can return counts as OracleNumber, so its decimal Value is
            // unwrapped before conversion; any other type, such as the int SQL Server returns for
            // COUNT(*), is converted as is.
            if (retAll is OracleNumber)
            {
                OracleNumber on = (OracleNumber)retAll;
                row["ALL"] = Convert.ToInt32(on.Value);
            }
            else
            {
                row["ALL"] = Convert.ToInt32(retAll);
            }

            if (retCompany is OracleNumber)
            {
                OracleNumber on = (OracleNumber)retCompany;
                row["COMPANY"] = Convert.ToInt32(on.Value);
            }
            else
            {
                row["COMPANY"] = Convert.ToInt32(retCompany);
            }
            result.Rows.Add(row);


            DataSet returnVal = new DataSet("INFO");
            returnVal.Tables.Add(commontable);
            returnVal.Tables.Add(result);
            // Leaves every row of both tables in the Unchanged state before serialization.
            returnVal.AcceptChanges();

            using (StringWriter writer = new StringWriter())
            {
                returnVal.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }
    }
}
