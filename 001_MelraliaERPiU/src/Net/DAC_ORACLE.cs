/*
 * Implements DACBase for Oracle through System.Data.OracleClient. Each method opens its own
 * connection from the string it is given, runs one command and disposes the connection, so no
 * connection or transaction lasts between calls. The three query methods log through
 * Common.Wirte_Log and throw again, and ConnectionTest and GetDBInfo turn any failure into false
 * or null. The SDBCFG delete and the UG_DOWNFILE insert let exceptions propagate, while the
 * stored-procedure insert rolls back and swallows them.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace Melralia.ERPiU.Net
{
    class DAC_ORACLE : DACBase
    {
        #region DAC

        /// <summary>
        /// OracleCommand객체를 이용한 Query문을 실행
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override bool ExecuteNonQuery(string pstr_Query, string pstr_Conn)
        {
            try
            {
                using (OracleConnection conn = new OracleConnection(pstr_Conn))
                {
                    conn.Open();
                    OracleCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    Cmd.ExecuteNonQuery();
                }
                // Success gives true whatever the affected row count; a failure throws instead of
                // returning false.
                return true;
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_ORACLE - Execute_Query : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// OracleCommand객체를 이용한 Query문을 실행 결과셋으로 Scalar(Object)를 리턴한다.
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override object ExecuteScalar(string pstr_Query, string pstr_Conn)
        {
            try
            {
                using (OracleConnection conn = new OracleConnection(pstr_Conn))
                {
                    conn.Open();
                    OracleCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    // Returning inside using still disposes the connection. ExecuteScalar yields
                    // the first column of the first row, or null when there are no rows.
                    return Cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_ORACLE - Execute_Scalar : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// OracleCommand, OracleDataAdapter객체를 이용한 Query문을 실행 결과셋으로 DataTable을 리턴한다.
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override DataTable ExecuteTable(string pstr_Query, string pstr_Conn)
        {
            try
            {
                DataTable dt = new DataTable();

                using (OracleConnection conn = new OracleConnection(pstr_Conn))
                {
                    OracleCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    Cmd.CommandType = CommandType.Text;
                    OracleDataAdapter da = new OracleDataAdapter(Cmd);
                    // The connection is never opened explicitly here: Fill opens it for the query
                    // and closes it again, and using then disposes it.
                    da.Fill(dt);
                }

                return dt;
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_ORACLE - Execute_Table : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Any exception, including a malformed connection string, gives false, and nothing is
        /// logged.
        /// </summary>
        public override bool ConnectionTest(string connectionstring)
        {
            try
            {
                using (OracleConnection conn = new OracleConnection(connectionstring))
                {
                    conn.Open();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes every SDBCFG row on its own connection and outside any transaction, so the
        /// delete is not rolled back when a later InsertSDBCFGTable fails.
        /// </summary>
        public override void ClearSDBCFGTable(string connectionstring)
        {
            using (OracleConnection conn = new OracleConnection(connectionstring))
            {
                conn.Open();

                OracleCommand cmd = conn.CreateCommand();
                cmd.CommandText = "DELETE FROM SDBCFG";
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Calls UP_CM_SDBCFG_INSERT inside a transaction with six VarChar parameters. The product
        /// code comes from SettingVariable.Instance.CertificateCode and the key-lock date from
        /// Common.DDMSEndDate, not from the arguments, and taxreg is bound as P_DUMMY1.
        /// </summary>
        public override void InsertSDBCFGTable(string connectionstring, string mod_cnt, string mod_cnt_enc, string mod_dt, string taxreg)
        {
            using (OracleConnection conn = new OracleConnection(connectionstring))
            {
                conn.Open();
                OracleTransaction tran = conn.BeginTransaction();
                try
                {
                    OracleCommand cmd = conn.CreateCommand();
                    cmd.CommandText = "UP_CM_SDBCFG_INSERT";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Transaction = tran;
                    OracleParameter parm = new OracleParameter("P_PRD_CD", OracleType.VarChar, 20);
                    parm.Value = SettingVariable.Instance.CertificateCode;
                    cmd.Parameters.Add(parm);
                    parm = new OracleParameter("P_MOD_CNT", OracleType.VarChar, 1024);
                    parm.Value = mod_cnt;
                    cmd.Parameters.Add(parm);
                    parm = new OracleParameter("P_MOD_CNT_ENC", OracleType.VarChar, 2048);
                    parm.Value = mod_cnt_enc;
                    cmd.Parameters.Add(parm);
                    parm = new OracleParameter("P_MOD_DT", OracleType.VarChar, 236);
                    parm.Value = mod_dt;
                    cmd.Parameters.Add(parm);
                    parm = new OracleParameter("P_DUMMY1", OracleType.VarChar, 20);
                    parm.Value = taxreg;
                    cmd.Parameters.Add(parm);
                    parm = new OracleParameter("P_KEY_LOCK_DT", OracleType.VarChar, 128);
                    parm.Value = Common.DDMSEndDate;
                    cmd.Parameters.Add(parm); 
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                }
                catch
                {
                    // Any failure is rolled back and swallowed, so the caller cannot tell a failed
                    // insert from a successful one.
                    tran.Rollback();
                }
            }
        }

        public override void InsertUG_DOWNFILETable(string connectionstring, string filename, int gubun, DateTime lastWriteTime)
        {
            using (OracleConnection conn = new OracleConnection(connectionstring))
            {
                conn.Open();

                OracleCommand cmd = conn.CreateCommand();
                // The timestamp is bound as text and converted by TO_DATE. The .NET format
                // yyyy-MM-dd HH:mm:ss below matches the mask YYYY-MM-DD HH24:MI:SS, so the two
                // must change together.
                cmd.CommandText = "INSERT INTO UG_DOWNFILE (UG_KEY, UG_FG, FILE_DT) VALUES (:UG_KEY, :UG_FG, TO_DATE(:FILE_DT, 'YYYY-MM-DD HH24:MI:SS'))";
                cmd.CommandType = CommandType.Text;
                // A null filename becomes DBNull and is stored as SQL NULL; the SQL Server version
                // stores an empty string instead.
                cmd.Parameters.AddWithValue("UG_KEY", (object)filename ?? DBNull.Value);
                cmd.Parameters.AddWithValue("UG_FG", gubun);
                cmd.Parameters.AddWithValue("FILE_DT", lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.ExecuteNonQuery();
            }
        }

        public override string GetDBInfo(string connectionstring)
        {
            try
            {
                using (OracleConnection conn = new OracleConnection(connectionstring))
                {
                    conn.Open();

                    OracleCommand cmd = conn.CreateCommand();
                    // ExecuteScalar keeps only the first column of the first V$VERSION row. A null
                    // result makes ToString throw, and that, like any other failure, returns null.
                    cmd.CommandText = "SELECT * FROM V$VERSION";
                    cmd.CommandType = CommandType.Text;
                    object obj = cmd.ExecuteScalar();

                    return obj.ToString();
                }
            }
            catch
            {
                return null;
            }
        }
        #endregion DAC
    }
}
