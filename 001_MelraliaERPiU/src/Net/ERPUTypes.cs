using System;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 데이터베이스 종류
    /// </summary>
    public enum ERPUDBType
    {
        MSSQL,
        ORACLE
    }

    /// <summary>
    /// 업데이트 종류 (UG_DOWNFILE.UG_FG, 업데이트 로그에 쓰인다)
    /// </summary>
    public enum UpdateType
    {
        USER,
        AUTO,
        EMERGENCY,
        FIRSTAPPLY
    }

    /// <summary>
    /// 업데이트 서비스로 보내는 프로그램 구동/종료 이벤트
    /// </summary>
    public enum LogEventType
    {
        START,
        EXIT
    }

    /// <summary>
    /// 업체전용설정
    /// </summary>
    public enum PrivateModule
    {
        COMMON,
        EFIS,
        ETC
    }

    /// <summary>
    /// Common이 로그를 남길때 쓰는 창 (ERPU_Upgrade가 구현한다)
    /// </summary>
    interface ILog
    {
        void WriteLog(string value, System.Drawing.Color textColor, bool wrtieTime);
        void WriteLog(string title, string value, System.Drawing.Color textColor);
        void SendUpdateError(string errorContent, string temp1, string temp2, string temp3);
    }
}
