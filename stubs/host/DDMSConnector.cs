// Stand-in for the DDMS licence service client. The licence server cannot be had here, so this
// stand-in always refuses: no product number, setting, date or test passes it.
using System;
using System.Data;
using Melralia.ERPiU.DDMS;

namespace Melralia.ERPiU.Net.DDMS
{
    /// <summary>
    /// 라이선스 서비스 대신: 항상 거절한다.
    /// </summary>
    public class DDMSConnector
    {
        /// <summary>
        /// 모듈 키: 항상 "00" (NONE)
        /// </summary>
        public string GetNewModulInfo(string certificateCode)
        {
            return "00";
        }

        /// <summary>
        /// 신규 제품 모듈 권한: 항상 오류
        /// </summary>
        public NSMInfo GetNSMModuleInfo(string certificateCode, ref bool error, ref string errorMessage)
        {
            error = true;
            errorMessage = DDMSInfo.GetErrorMessage("NONE");
            return 0;
        }

        /// <summary>
        /// 키락 정보: 항상 없음
        /// </summary>
        public DataSet GetKeylockInfo(string certificateCode)
        {
            return null;
        }
    }
}
