/*
 * Runs patch SQL scripts against a database and records each outcome in tracking tables, reporting
 * progress through events. A concrete subclass supplies the connection, data adapter and
 * table-existence query and implements Run; RunScripts is the shared driver, taking a file-name
 * prefix and a batch-splitting regex. For each matching file it raises ProgressChanging, asks
 * CheckVersion whether the script's version marker is newer than the one stored in UG_UPVERSION,
 * runs the batches in one transaction, writes the tracking rows and raises ProgressChanged; the
 * error event fires per failed file and the completion event once at the end. Helpers open their
 * own connection per call, and statement failures during logging go only to debug output.
 */
using System;

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Melralia.ERPiU.Net
{
    #region -> Delegate & EventArgs

    delegate void ScriptRunProgressChangedEventHandler(object sender, ScriptRunProgressChangedEventArgs e);
    delegate void ScriptRunErrorEventHandler(object sender, ScriptRunErrorEventArgs e);
    delegate void ScriptRunCompleteEventHandler(object sender, ScriptRunCompleteArgs e);
    delegate void ScriptRunProgressChangingEventHandler(object sender, ScriptRunProgressChangingEventArgs e);

    #region -> Script Run Event Args

    /// <summary>
    /// Raised after a file is handled, whether it ran, failed or was skipped; Index is the 1-based
    /// position in the sorted file list and ScriptName is the file name with extension.
    /// </summary>
    class ScriptRunProgressChangedEventArgs : EventArgs
    {
        public ScriptRunProgressChangedEventArgs(int index, string script)
        {
            this.Index = index;
            this.ScriptName = script;
        }

        public int Index { get; private set; }
        public string ScriptName { get; private set; }
    }

    /// <summary>
    /// Raised before a file is read, with the same Index and ScriptName that the matching changed
    /// event will carry.
    /// </summary>
    class ScriptRunProgressChangingEventArgs : EventArgs
    {
        public ScriptRunProgressChangingEventArgs(int index, string script)
        {
            this.Index = index;
            this.ScriptName = script;
        }

        public int Index { get; private set; }
        public string ScriptName { get; private set; }
    }

    /// <summary>
    /// UpdateCount counts files whose batches all committed; ErrorCount counts files that were
    /// attempted and failed, so skipped files appear in neither.
    /// </summary>
    class ScriptRunCompleteArgs : EventArgs
    {
        public ScriptRunCompleteArgs(int updatecount, int errorcount)
        {
            UpdateCount = updatecount;
            ErrorCount = errorcount;
        }

        public int UpdateCount { get; private set; }
        public int ErrorCount { get; private set; }
    }

    #endregion   

    #endregion

    abstract class DBScriptExecuter
    {
        #region -> Events
        public event ScriptRunProgressChangedEventHandler ScriptRunProgressChanged;
        public event ScriptRunErrorEventHandler ScriptRunError;
        public event ScriptRunCompleteEventHandler ScriptRunComplete;
        public event ScriptRunProgressChangingEventHandler ScriptRunProgressChanging;        
        #endregion

        #region -> Constructors
        public DBScriptExecuter(string connectionString)
        {
            this.ConnectionString = connectionString;
        }
        #endregion

        #region -> Properties
        protected string ConnectionString { get; private set; }
        #endregion

        #region -> Operations
        public abstract void Run();
        protected abstract DbConnection CreateConnection();
        protected abstract DbDataAdapter CreateDataAdapter(DbCommand command);
        protected abstract string GetTableExistQuery(string tableName);

        /// <summary>
        /// Returns null instead of throwing when the query fails, so callers must check the result.
        /// </summary>
        protected DataTable GetDataTable(string query)
        {
            using (DbConnection connection = this.CreateConnection())
            {
                try
                {
                    DbCommand command = connection.CreateCommand();
                    command.CommandText = query;
                    command.CommandType = CommandType.Text;
                    DataTable table = new DataTable();
                    DbDataAdapter adapter = this.CreateDataAdapter(command);

                    // No Open call is needed: DbDataAdapter.Fill opens a closed connection itself
                    // and closes it afterwards, and the using block disposes it either way.
                    adapter.Fill(table);
                    return table;
                }
                catch(Exception exception)
                {
                    Debug.WriteLine(exception.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Opens a new connection per statement and runs it outside any transaction; exceptions
        /// inside the try are written to debug output only, so callers cannot tell whether the
        /// statement ran.
        /// </summary>
        protected void ExecuteNonQuery(string query)
        {
            using (DbConnection connection = this.CreateConnection())
            {
                try
                {
                    connection.Open();

                    DbCommand command = connection.CreateCommand();
                    command.CommandText = query;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                catch(Exception exception)
                {
                    Debug.Write(exception.Message);
                }
            }
        }

        /// <summary>
        /// Each On method checks for subscribers first, so raising an event with no handlers
        /// attached does nothing.
        /// </summary>
        protected void OnScriptRunProgressChanged(ScriptRunProgressChangedEventArgs e)
        {
            if (ScriptRunProgressChanged != null)
                ScriptRunProgressChanged(this, e);
        }

        protected void OnScriptRunError(ScriptRunErrorEventArgs e)
        {
            if (ScriptRunError != null)
                ScriptRunError(this, e);
        }

        protected void OnScriptRunComplete(ScriptRunCompleteArgs e)
        {
            if (ScriptRunComplete != null)
                ScriptRunComplete(this, e);
        }

        protected void OnScriptRunProgressChanging(ScriptRunProgressChangingEventArgs e)
        {
            if (ScriptRunProgressChanging != null)
                ScriptRunProgressChanging(this, e);
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal; null passes
        /// through and string.Format renders it as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Writes one error detail row; RunScripts passes the number of the batch that failed as
        /// SEQ, the only value not quoted.
        /// </summary>
        protected void InsertUG_DB_CHK_RMK(string name, int index, string date, string error, string gubun)
        {
            string q = "INSERT INTO UG_DB_CHK_RMK (UG_KEY, SEQ, UG_DT, ERRT, GUBUN) VALUES ( '{0}', {1}, '{2}', '{3}', '{4}')";
            string query = string.Format(q, EscapeSql(name), index, EscapeSql(date), EscapeSql(error), EscapeSql(gubun));
            this.ExecuteNonQuery(query);
        }
        /// <summary>
        /// UG_DT is the only value placed without quotes or escaping, so date must be digits only;
        /// ERR_YN stores Y or N from the error flag.
        /// </summary>
        protected void InsertUG_DB_CHK(string name, string date, string count, bool error, string module)
        {
            string q = "INSERT INTO UG_DB_CHK (UG_KEY, UG_DT, UG_VER, ERR_YN, MODUEL) VALUES ('{0}', {1}, '{2}', '{3}', '{4}')";
            string query = string.Format(q, EscapeSql(name), date, EscapeSql(count), error ? "Y" : "N", EscapeSql(module));
            this.ExecuteNonQuery(query);
        }
        /// <summary>
        /// Flags the UG_UPINFO row whose key is this file name, extension included, and only rows
        /// with GUBUN D; a missing row simply updates nothing.
        /// </summary>
        protected void UpdateUG_UPINFO(string filename)
        {
            string query = string.Format("UPDATE UG_UPINFO SET YN = 'Y' WHERE GUBUN = 'D' AND UG_KEY = '{0}'", EscapeSql(filename));
            this.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Returns true to run the script and false to skip it; any exception, or a script without
        /// a version marker, yields true.
        /// </summary>
        protected bool CheckVersion(string query)
        {
            // UG_UPVERSION 테이블이 없으면 이 기능을 사용하지 않으므로 무조건 실행되게 함.
            
            try
            {
                using (DbConnection conn = CreateConnection())
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = GetTableExistQuery("UG_UPVERSION");
                    cmd.CommandType = CommandType.Text;
                    var ret = cmd.ExecuteScalar();
                    // The subclass's existence query must return no row, giving a null scalar,
                    // when the table is absent.
                    if (ret == null) return true;                    

                }

                // Version Check
                Regex r = new Regex(@"--\[(?<SP>\w+)\:(?<DATE>\d{14})\]", RegexOptions.IgnoreCase);
                // The marker is a comment like --[P_SAMPLE:01234567890123]: a word-character name,
                // a colon and exactly fourteen digits; only the first match counts.
                Match m = r.Match(query);

                if (m.Success)
                {
                    string key = m.Groups["SP"].Value;
                    string date = m.Groups["DATE"].Value;

                    using (DbConnection conn = CreateConnection())
                    {
                        conn.Open();
                        DbCommand cmd = conn.CreateCommand();
                        // Versions are compared as strings, which orders correctly because both
                        // sides are fourteen fixed-width digits, e.g. stored 00000000000005
                        // against script 00000000000010 gives true.
                        cmd.CommandText = String.Format("SELECT CASE WHEN VER_SP < '{1}' THEN 'true' ELSE 'false' END VERSION FROM UG_UPVERSION WHERE NM_SP = '{0}'", key, date);
                        cmd.CommandType = CommandType.Text;
                        var ret = cmd.ExecuteScalar();

                        // No row for this name means it has never been recorded, so its version is
                        // inserted and the script runs.
                        if (ret == null)
                        {
                            cmd = conn.CreateCommand();
                            cmd.CommandText = String.Format("INSERT INTO UG_UPVERSION (NM_SP, VER_SP, DT_RUN) VALUES ('{0}', '{1}', '{2:yyyyMMddHHmmss}')", key, date, DateTime.Now);
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                            return true;
                        }

                        var result = ret.ToString() == "true";

                        // The new version is stored here, before RunScripts executes the script,
                        // so the next pass skips the same marker whether or not this run succeeds.
                        if (result)
                        {
                            cmd = conn.CreateCommand();
                            cmd.CommandText = String.Format("UPDATE UG_UPVERSION SET VER_SP = '{0}', DT_RUN = '{1:yyyyMMddHHmmss}' WHERE NM_SP = '{2}'", date, DateTime.Now, key);
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                        }

                        // An equal or older script version returns false and leaves the stored row
                        // unchanged.
                        return result;
                    }

                }
            }
            catch { }
            return true;
        }

        /// <summary>
        /// 패치 폴더(PATCHPATH)의 prefix*.sql 파일을 이름순으로, 파일 하나를 트랜잭션 하나로 실행하고
        /// 결과를 UG_UPINFO, UG_DB_CHK, UG_DB_CHK_RMK 에 기록한다. 배치는 batchSplitter 줄로 나눈다.
        /// </summary>
        protected void RunScripts(string prefix, Regex batchSplitter)
        {
            int updated = 0;
            int errors = 0;
            int index = 0;
            string dir = SettingVariable.Instance.PATCHPATH;

            List<string> names = new List<string>();
            // A missing or empty PATCHPATH leaves the list empty, so only the completion event
            // fires, with zero counts.
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
            {
                foreach (string path in Directory.GetFiles(dir))
                {
                    string fileName = Path.GetFileName(path);
                    if (fileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                        && fileName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
                        names.Add(fileName);
                }
            }
            string[] files = names.ToArray();
            // Ordinal sort compares character codes, so P_10.sql comes before P_2.sql; names need
            // zero padding to run in numeric order.
            Array.Sort(files, StringComparer.Ordinal);

            foreach (string fileName in files)
            {
                string name = Path.GetFileNameWithoutExtension(fileName);
                this.OnScriptRunProgressChanging(new ScriptRunProgressChangingEventArgs(++index, fileName));

                int count = 0;
                Exception error = null;
                // run starts true so a file that cannot even be read is still logged as a failure
                // with zero batches.
                bool run = true;
                try
                {
                    string text = File.ReadAllText(Path.Combine(dir, fileName));
                    // Skipped scripts are neither executed nor logged, yet still raise both
                    // progress events.
                    run = this.CheckVersion(text);
                    if (run)
                    {
                        using (DbConnection connection = this.CreateConnection())
                        {
                            connection.Open();
                            DbTransaction transaction = connection.BeginTransaction();
                            try
                            {
                                // The splitter's matches are dropped and the text between them
                                // becomes batches; blank pieces are skipped and not counted, so
                                // count ends as the number of the batch that failed, or the total
                                // on success.
                                foreach (string part in batchSplitter.Split(text))
                                {
                                    string batch = part.Trim();
                                    if (batch.Length == 0) continue;

                                    count++;
                                    DbCommand command = connection.CreateCommand();
                                    command.Transaction = transaction;
                                    command.CommandText = batch;
                                    // A timeout of 0 lets long patch statements run with no time
                                    // limit.
                                    command.CommandTimeout = 0;
                                    command.ExecuteNonQuery();
                                }
                                transaction.Commit();
                            }
                            catch
                            {
                                // A rollback failure, for example on a broken connection, is
                                // ignored so the original batch error is what gets rethrown and
                                // logged.
                                try
                                {
                                    transaction.Rollback();
                                }
                                catch
                                {
                                }
                                throw;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    error = exception;
                }

                if (run)
                {
                    // 날짜는 따옴표 없이 SQL 에 들어가므로 숫자만 (yyyyMMdd)
                    string date = DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    // The module code is the two characters before a final _X.sql suffix, e.g.
                    // P_ABC_MA_D.sql gives MA; names without that shape log an empty module.
                    Match m = Regex.Match(fileName, @"_(?<MODULE>\w{2})_\w\.sql$", RegexOptions.IgnoreCase);
                    string module = m.Success ? m.Groups["MODULE"].Value : string.Empty;
                    if (error == null)
                    {
                        updated++;
                        this.UpdateUG_UPINFO(fileName);
                    }
                    this.InsertUG_DB_CHK(name, date, count.ToString(CultureInfo.InvariantCulture), error != null, module);
                    if (error != null)
                    {
                        this.InsertUG_DB_CHK_RMK(name, count, date, error.Message, "D");
                        // errors is incremented before raising, so each error event carries the
                        // running failure count.
                        this.OnScriptRunError(new ScriptRunErrorEventArgs(error, ++errors, fileName));
                    }
                }
                this.OnScriptRunProgressChanged(new ScriptRunProgressChangedEventArgs(index, fileName));
            }
            // Raised once after all files, even when none were found.
            this.OnScriptRunComplete(new ScriptRunCompleteArgs(updated, errors));
        }
        #endregion
    }
}
