using System;
using System.Data;
using System.IO;
using Melralia.China.Client.U1;

namespace ApiClientExample
{
    /// <summary>
    /// ApiClient 사용 예제: 주소와 POST 데이터 생성, Json 파일을 DataTable로 변환, 인증 서버에 POST 요청.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // ApiClient reads appSettings "CertifyServerInfo" from this program's App.config.
            Console.WriteLine("CertifyServerInfo: " + ApiClient.CertifyServerInfo);

            string[] models = { "userId", "macAddress" };
            string[] values = { "tester", "00-11-22-33-44-55" };
            Console.WriteLine("GetUriCertify: " + ApiClient.GetUriCertify("Certify", models, values));
            string body = ApiClient.GetPostUri("Certify", models, values);
            Console.WriteLine("GetPostUri:    " + body);

            // MakeDataTable returns the table named "dataTable": one row per object in the
            // "dataTable" array of the reply.
            string jsonPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.json");
            File.WriteAllText(jsonPath, "{\"dataTable\":[{\"NAME\":\"a\",\"QTY\":\"1\"},{\"NAME\":\"b\",\"QTY\":\"2\"}]}");
            using (Stream stream = ApiClient.GetStream(new Uri(jsonPath).AbsoluteUri))
            {
                DataTable table = ApiClient.MakeDataTable(stream);
                foreach (DataRow row in table.Rows)
                    Console.WriteLine("row: NAME=" + row["NAME"] + ", QTY=" + row["QTY"]);
            }

            bool certified;
            try
            {
                certified = ApiClient.PostUri("Certify", body);
            }
            catch (Exception ex)
            {
                // PostUri sends the body outside its own try, so a connection failure throws here.
                certified = false;
                Console.WriteLine("PostUri failed: " + ex.Message);
            }
            Console.WriteLine("PostUri: " + certified);
        }
    }
}
