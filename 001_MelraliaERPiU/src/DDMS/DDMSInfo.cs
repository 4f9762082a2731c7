/*
 * Turns the int-keyed UNewModuleInfo.Module table into a lookup keyed by two-digit strings, and
 * maps authentication error codes to the messages shown to users.
 */
using System;
using System.Collections.Generic;

namespace Melralia.ERPiU.DDMS
{
    /// <summary>
    /// 모듈 키("00".."73")로 UNewModuleInfo.Module을 찾는다.
    /// </summary>
    static class DDMSInfo
    {
        /// <summary>
        /// 두자리 문자열 키로 본 UNewModuleInfo.Module
        /// </summary>
        public static Dictionary<string, string> ModulInfo
        {
            // Each read builds a new dictionary, so edits to the result never reach
            // UNewModuleInfo.Module. Keys are the int keys formatted with at least two digits: 7
            // becomes "07", 73 stays "73".
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                foreach (KeyValuePair<int, string> pair in UNewModuleInfo.Module)
                    result[pair.Key.ToString("00")] = pair.Value;
                return result;
            }
        }

        /// <summary>
        /// 인증 오류 코드의 메시지
        /// </summary>
        public static string GetErrorMessage(string code)
        {
            // Matching is exact and case-sensitive. A null or unknown code falls to default and
            // yields an empty string rather than an exception.
            switch (code)
            {
                case "NONE": return "인증 정보가 없습니다. 제품번호를 확인하세요.";
                case "ENDDATE": return "사용기간이 만료되었습니다.";
                case "NOTTAXNO": return "등록되지 않은 사업자번호입니다.";
                case "NOTPRODNO": return "등록되지 않은 제품번호입니다.";
                default: return string.Empty;
            }
        }
    }
}
