using System;

namespace Melralia.ERPiU.DDMS
{
    /// <summary>
    /// 신규 제품의 모듈 권한 (회계, 인사, 제조, 연결)
    /// </summary>
    [Flags]
    public enum NSMInfo
    {
        FI = 0x01,
        HR = 0x02,
        JE = 0x04,
        CA = 0x08
    }
}
