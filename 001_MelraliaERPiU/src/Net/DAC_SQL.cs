/*
 * Implements the same DACBase contract for SQL Server through System.Data.SqlClient, with a fresh
 * connection per call that is disposed before the method returns. The query methods log through
 * Common.Wirte_Log and throw again, while ConnectionTest and GetDBInfo report failure as false or
 * null. The SDBCFG insert rolls back and hides its errors, and the delete and UG_DOWNFILE insert
 * let exceptions reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Melralia.ERPiU.Net
{
    class DAC_SQL : DACBase
    {
        #region DAC

        /// <summary>
        /// SqlCommand객체를 이용한 Query문을 실행
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override bool ExecuteNonQuery(string pstr_Query, string pstr_Conn)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(pstr_Conn))
                {
                    conn.Open();
                    SqlCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    Cmd.ExecuteNonQuery();
                }
                // Any successful run returns true regardless of rows affected; errors are thrown,
                // never returned as false.
                return true;
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_SQL - Execute_Query : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SqlCommand객체를 이용한 Query문을 실행 결과셋으로 Scalar(Object)를 리턴한다.
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override object ExecuteScalar(string pstr_Query, string pstr_Conn)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(pstr_Conn))
                {
                    conn.Open();
                    SqlCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    // The using block disposes the connection even on this early return. The
                    // result is the first column of the first row, or null for an empty result.
                    return Cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_SQL - Execute_Scalar : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// SqlCommand, SqlDataAdapter객체를 이용한 Query문을 실행 결과셋으로 DataTable을 리턴한다.
        /// </summary>
        /// <param name="pstr_Query"></param>
        /// <returns></returns>
        public override DataTable ExecuteTable(string pstr_Query, string pstr_Conn)
        {
            try
            {
                DataTable dt = new DataTable();
               
                using (SqlConnection conn = new SqlConnection(pstr_Conn))
                {
                    SqlCommand Cmd = conn.CreateCommand();
                    Cmd.CommandText = pstr_Query;
                    Cmd.CommandType = CommandType.Text;
                    SqlDataAdapter da = new SqlDataAdapter(Cmd);
                    // Fill opens the closed connection itself, runs the query and closes it again,
                    // so no Open call is needed before it.
                    da.Fill(dt);
                }

                return dt;
            }
            catch (Exception ex)
            {
                Common.Wirte_Log("DAC_SQL - Execute_Table : [" + ex.Message + "] " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Any exception gives false without logging, so a bad server, login or malformed string
        /// all look the same.
        /// </summary>
        public override bool ConnectionTest(string connectionstring)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionstring))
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
        /// Removes every SDBCFG row with no transaction, independent of the transaction
        /// InsertSDBCFGTable opens on its own connection.
        /// </summary>
        public override void ClearSDBCFGTable(string connectionstring)
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "DELETE FROM SDBCFG";
                cmd.CommandType = CommandType.Text;
                cmd.ExecuteNonQuery();
            }
        }

        public override void InsertSDBCFGTable(string connectionstring, string mod_cnt, string mod_cnt_enc, string mod_dt, string taxreg)
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = "UP_CM_SDBCFG_INSERT";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Transaction = tran;
                    // NVarChar parameters with the same sizes as the Oracle version: 20, 1024,
                    // 2048, 236, 20 and 128.
                    SqlParameter parm = new SqlParameter("@P_PRD_CD", SqlDbType.NVarChar, 20);
                    parm.Value = SettingVariable.Instance.CertificateCode;
                    cmd.Parameters.Add(parm);
                    parm = new SqlParameter("@P_MOD_CNT", SqlDbType.NVarChar, 1024);
                    parm.Value = mod_cnt;
                    cmd.Parameters.Add(parm);
                    parm = new SqlParameter("@P_MOD_CNT_ENC", SqlDbType.NVarChar, 2048);
                    parm.Value = mod_cnt_enc;
                    cmd.Parameters.Add(parm);
                    parm = new SqlParameter("@P_MOD_DT", SqlDbType.NVarChar, 236);
                    parm.Value = mod_dt;
                    cmd.Parameters.Add(parm);
                    parm = new SqlParameter("@P_DUMMY1", SqlDbType.NVarChar, 20);
                    parm.Value = taxreg;
                    cmd.Parameters.Add(parm);
                    parm = new SqlParameter("@P_KEY_LOCK_DT", SqlDbType.NVarChar, 128);
                    parm.Value = Common.DDMSEndDate;
                    cmd.Parameters.Add(parm);
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                }
                catch
                {
                    // Errors are rolled back and not rethrown or logged, so the method returns
                    // normally either way.
                    tran.Rollback();
                }
            }
        }

        public override void InsertUG_DOWNFILETable(string connectionstring, string filename, int gubun, DateTime lastWriteTime)
        {
            using (SqlConnection conn = new SqlConnection(connectionstring))
            {
                conn.Open();

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "INSERT INTO UG_DOWNFILE (UG_KEY, UG_FG, FILE_DT) VALUES (@UG_KEY, @UG_FG, @FILE_DT)";
                cmd.CommandType = CommandType.Text;
                // A null filename is stored as an empty string rather than NULL, unlike the Oracle
                // version.
                cmd.Parameters.AddWithValue("@UG_KEY", filename ?? string.Empty);
                cmd.Parameters.AddWithValue("@UG_FG", gubun);
                // The time goes in as yyyy-MM-dd HH:mm:ss text, the same format the Oracle version
                // passes to TO_DATE.
                cmd.Parameters.AddWithValue("@FILE_DT", lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.ExecuteNonQuery();
            }
        }

        public override string GetDBInfo(string connectionstring)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionstring))
                {
                    conn.Open();

                    SqlCommand cmd = conn.CreateCommand();
                    // @@VERSION is a single string value. Any failure, including a null result,
                    // makes the method return null.
                    cmd.CommandText = "SELECT @@VERSION";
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
