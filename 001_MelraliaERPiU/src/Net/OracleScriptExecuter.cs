using System;
using System.Data.Common;
using System.Data.OracleClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// Oracle DB 패치 스크립트 실행기.
    /// 패치 폴더의 ORA_*.sql 파일을 이름순으로, 파일 하나를 트랜잭션 하나로 실행한다. (배치 구분: / 줄)
    /// </summary>
    class OracleScriptExecuter : DBScriptExecuter
    {
        #region -> Fields
        private const string PREFIX = "ORA_";
        private static readonly Regex BatchSplitter = new Regex(@"^\s*/\s*$", RegexOptions.Multiline);
        private static readonly Regex ModuleRegex = new Regex(@"_(?<MODULE>\w{2})_\w\.sql$", RegexOptions.IgnoreCase);
        #endregion

        #region -> Constructors
        public OracleScriptExecuter(string connectionString) : base(connectionString) { }
        #endregion

        #region -> Operations
        /// <summary>
        /// 패치 폴더의 스크립트를 모두 실행하고 결과를 UG_UPINFO, UG_DB_CHK, UG_DB_CHK_RMK 에 기록한다.
        /// </summary>
        public override void Run()
        {
            int updated = 0, errors = 0, index = 0;
            string dir = SettingVariable.Instance.PATCHPATH;
            string[] files = string.IsNullOrEmpty(dir) || !Directory.Exists(dir) ? new string[0] : Directory.GetFiles(dir)
                .Where(f => Path.GetFileName(f).StartsWith(PREFIX, StringComparison.OrdinalIgnoreCase) && f.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToArray();

            foreach (string path in files)
            {
                string fileName = Path.GetFileName(path), name = Path.GetFileNameWithoutExtension(path);
                this.OnScriptRunProgressChanging(new ScriptRunProgressChangingEventArgs(++index, fileName));

                int count = 0;
                Exception error = null;
                bool run = true;
                try
                {
                    string text = File.ReadAllText(path);
                    run = this.CheckVersion(text);
                    if (run)
                    {
                        string[] batches = BatchSplitter.Split(text).Select(b => b.Trim()).Where(b => b.Length > 0).ToArray();
                        using (DbConnection connection = this.CreateConnection())
                        {
                            connection.Open();
                            DbTransaction transaction = connection.BeginTransaction();
                            try
                            {
                                foreach (string batch in batches)
                                {
                                    count++;
                                    DbCommand command = connection.CreateCommand();
                                    command.Transaction = transaction;
                                    command.CommandText = batch;
                                    command.CommandTimeout = 0;
                                    command.ExecuteNonQuery();
                                }
                                transaction.Commit();
                            }
                            catch
                            {
                                try { transaction.Rollback(); } catch { }
                                throw;
                            }
                        }
                    }
                }
                catch (Exception exception) { error = exception; }

                if (run)
                {
                    // 날짜는 따옴표 없이 SQL 에 들어가므로 숫자만 (yyyyMMdd)
                    string date = DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    Match m = ModuleRegex.Match(fileName);
                    if (error == null)
                    {
                        updated++;
                        this.UpdateUG_UPINFO(fileName);
                    }
                    this.InsertUG_DB_CHK(name, date, count.ToString(CultureInfo.InvariantCulture), error != null, m.Success ? m.Groups["MODULE"].Value : string.Empty);
                    if (error != null)
                    {
                        this.InsertUG_DB_CHK_RMK(name, count, date, error.Message, "D");
                        this.OnScriptRunError(new ScriptRunErrorEventArgs(error, ++errors, fileName));
                    }
                }
                this.OnScriptRunProgressChanged(new ScriptRunProgressChangedEventArgs(index, fileName));
            }
            this.OnScriptRunComplete(new ScriptRunCompleteArgs(updated, errors));
        }

        protected override DbConnection CreateConnection()
        {
            return new OracleConnection(this.ConnectionString);
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand command)
        {
            return new OracleDataAdapter((OracleCommand)command);
        }

        /// <summary>
        /// 테이블 존재 확인 쿼리 (tableName 은 코드의 상수 테이블명)
        /// </summary>
        protected override string GetTableExistQuery(string tableName)
        {
            return "SELECT 1 FROM USER_TABLES WHERE TABLE_NAME = '" + tableName + "'";
        }
        #endregion
    }
}
