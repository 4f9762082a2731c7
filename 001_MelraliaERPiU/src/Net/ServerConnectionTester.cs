using System;
using System.Net.Sockets;

namespace Melralia.ERPiU.Net
{
    /// <summary>
    /// 업데이트 서버 접속 확인
    /// </summary>
    public static class ServerConnectionTester
    {
        private const int TIMEOUT = 5000;

        /// <summary>
        /// URL의 호스트와 포트로 TCP 연결이 몇초 안에 열리면 true
        /// </summary>
        public static bool ConnectionTest(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult ar = client.BeginConnect(uri.Host, uri.Port, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(TIMEOUT))
                        return false;
                    client.EndConnect(ar);
                    return client.Connected;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
