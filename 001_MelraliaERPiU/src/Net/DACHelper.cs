/*
 * Static front door that routes database calls to the backend chosen by the current DBTYPE
 * setting. Each public method builds a fresh connection string from SettingVariable, picks the
 * cached SQL Server or Oracle implementation, and forwards the call with that string, so setting
 * changes take effect on the next call without any reset.
 */
using System;

using System.Data;
using Melralia.ERPiU.Log;

namespace Melralia.ERPiU.Net
{
    internal class DACHelper
    {
        /// <summary>
        /// Each backend is created lazily on first use and then reused; both can exist at once if
        /// DBTYPE changes between calls.
        /// </summary>
        static DAC_SQL _dacSql;
        static DAC_ORACLE _dacOracle;

        static DACHelper()
        {
        }

        static DACBase CurrentDAC()
        {
            // Any DBTYPE other than MSSQL, including an unset or unknown value, selects the Oracle
            // implementation.
            if (SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL)
            {
                if (_dacSql == null) _dacSql = new DAC_SQL();
                return _dacSql;
            }
            else
            {
                if (_dacOracle == null) _dacOracle = new DAC_ORACLE();
                return _dacOracle;
            }
        }

        public static bool ExecuteQuery(string query)
        {            
            string connectionString = GetConnectionString();
            return CurrentDAC().ExecuteNonQuery(query, connectionString);
        }
        public static Object ExecuteScalar(string query)
        {
            string connectionString = GetConnectionString();
            return CurrentDAC().ExecuteScalar(query, connectionString);
        }
        public static DataTable ExecuteTable(string query)
        {
            string connectionString = GetConnectionString();
            return CurrentDAC().ExecuteTable(query, connectionString);
        }
        public static bool ConnectionTest()
        {
            string connectionString = GetConnectionString();
            return CurrentDAC().ConnectionTest(connectionString);
        }
        public static void ClearSDBCFGTable()
        {
            string connectionString = GetConnectionString();
            CurrentDAC().ClearSDBCFGTable(connectionString);
        }

        public static void InsertSDBCFGTable(string mod_cnt, string mod_cnt_enc, string mod_dt, string taxreg)
        {
            string connectionString = GetConnectionString();
            CurrentDAC().InsertSDBCFGTable(connectionString, mod_cnt, mod_cnt_enc, mod_dt, taxreg);
        }
        public static void InsertUG_DOWNFILETable(string filename, UpdateType updateType, DateTime lastWriteTime)
        {
            string connectionString = GetConnectionString();
            // The enum reaches the backend as its underlying integer value.
            CurrentDAC().InsertUG_DOWNFILETable(connectionString, filename, (int)updateType, lastWriteTime);
        }

        private static string GetConnectionString()
        {
            try
            {
                ERPUDBType DbType = SettingVariable.Instance.DBTYPE;
                string DbServer = SettingVariable.Instance.DBSERVER;
                string DbId = SettingVariable.Instance.DBID;
                string DbPwd = SettingVariable.Instance.DBPWD;
                string DbPort = SettingVariable.Instance.DBPort;
                string Conn = "";
                // SQL Server strings always target the NEOE catalog and put the port after a
                // comma, e.g. server DBHOST with port 1433 gives Data Source=DBHOST,1433; every
                // other type gets only Data Source, User ID and Password, with no port or catalog.
                if (SettingVariable.Instance.DBTYPE == ERPUDBType.MSSQL)
                {
                    if (string.IsNullOrEmpty(DbPort))
                    {
                        Conn = string.Format("Data Source={0};User ID={1};Password={2};Initial Catalog=NEOE", DbServer, DbId, DbPwd);
                    }
                    else
                    {
                        Conn = string.Format("Data Source={0},{1};User ID={2};Password={3};Initial Catalog=NEOE", DbServer, DbPort, DbId, DbPwd);
                    }
                }
                else
                    Conn = string.Format("Data Source={0};User ID={1};Password={2}", DbServer, DbId, DbPwd);

                // With UseEnlist set, Enlist=false keeps connections from joining an ambient
                // System.Transactions transaction.
                if (SettingVariable.Instance.UseEnlist)
                    Conn = string.Format("{0};Enlist=false", Conn);

                return Conn;
            }
            catch (Exception e)
            {
                // A failure while reading settings is logged with its message and full text, then
                // rethrown, so the caller's database call never starts.
                Common.Wirte_Log("DACHelper - GetConnectionString : [" + e.Message + "] " + e.ToString());
                throw (e);
            }
        }
        public static string GetDBInfo()
        {
            string connectionString = GetConnectionString();
            return CurrentDAC().GetDBInfo(connectionString);
        }
        /// <summary>
        /// The serial is quote-escaped inside DACBase.GetCommonMenu, so callers pass it raw.
        /// </summary>
        public static string GetCommonMenu(string serial)
        {
            string connectionString = GetConnectionString();
            return CurrentDAC().GetCommonMenu(serial, connectionString);
        }
    }
}
