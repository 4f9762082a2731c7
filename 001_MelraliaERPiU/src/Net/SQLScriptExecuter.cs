using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// SQL Server DB 패치 스크립트 실행기.
    /// 패치 폴더의 SQL_*.sql 파일을 이름순으로, 파일 하나를 트랜잭션 하나로 실행한다. (배치 구분: GO 줄)
    /// </summary>
    class SQLScriptExecuter : DBScriptExecuter
    {
        #region -> Fields
        private const string PREFIX = "SQL_";
        private static readonly Regex BatchSplitter = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        #endregion

        #region -> Constructors
        public SQLScriptExecuter(string connectionString) : base(connectionString) { }
        #endregion

        #region -> Operations
        /// <summary>
        /// 패치 폴더의 스크립트를 모두 실행하고 결과를 UG_UPINFO, UG_DB_CHK, UG_DB_CHK_RMK 에 기록한다.
        /// </summary>
        public override void Run()
        {
            this.RunScripts(PREFIX, BatchSplitter);
        }

        protected override DbConnection CreateConnection()
        {
            return new SqlConnection(this.ConnectionString);
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand command)
        {
            return new SqlDataAdapter((SqlCommand)command);
        }

        /// <summary>
        /// 테이블 존재 확인 쿼리 (tableName 은 코드의 상수 테이블명)
        /// </summary>
        protected override string GetTableExistQuery(string tableName)
        {
            return "SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '" + tableName + "'";
        }
        #endregion
    }
}
