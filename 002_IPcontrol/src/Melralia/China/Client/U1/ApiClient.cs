using Newtonsoft.Json;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Melralia.China.Client.U1
{
    public class ApiClient
    {
        /// <summary>
        /// Host and port used by every request this class builds: the calling program's
        /// appSettings "CertifyServerInfo", else "203.0.113.10:9902".
        /// </summary>
        public static string CertifyServerInfo
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["CertifyServerInfo"] ?? "203.0.113.10:9902"; }
        }

        /// <summary>
        /// 접속 uri값을 가져옴
        /// </summary>
        /// <param name="ControllerName">컨트롤러 이름(ClassName)</param>
        /// <param name="Models">모델 이름(FieldName)</param>
        /// <param name="Values">모델 값(FieldValue)</param>
        public static string GetUriCertify(string ControllerName, string[] Models, string[] Values)
        {
            // Names and values are appended without URL encoding; Values must be at least as long
            // as Models, or indexing throws.
            string uri = "http://" + ApiClient.CertifyServerInfo + "/api/" + ControllerName + "/";

            for (int i = 0; i < Models.Length; i++)
            {
                if (i == 0)
                {
                    // The trailing "/" comes before "?", so the address reads
                    // ".../api/Name/?a=1&b=2".
                    uri = uri + "?" + Models[i] + "=" + Values[i];
                }
                else
                {
                    uri = uri + "&" + Models[i] + "=" + Values[i];
                }
            }

            return uri;
        }

        /// <summary>
        /// 접속 uri값을 가져옴
        /// </summary>
        /// <param name="ControllerName">컨트롤러 이름(ClassName)</param>
        /// <param name="Models">모델 이름(FieldName)</param>
        /// <param name="Values">모델 값(FieldValue)</param>
        public static string GetAsyncString(string ControllerName, string[] Models, string[] Values)
        {
            // Builds the same address as GetUriCertify; it returns only a string and makes no
            // request.
            string uri = "http://" + ApiClient.CertifyServerInfo + "/api/" + ControllerName + "/";

            for (int i = 0; i < Models.Length; i++)
            {
                if (i == 0)
                {
                    uri = uri + "?" + Models[i] + "=" + Values[i];
                }
                else
                {
                    uri = uri + "&" + Models[i] + "=" + Values[i];
                }
            }

            return uri;
        }

        /// <summary>
        /// 입력한 서버의 Stream을 가져옴
        /// </summary>
        public static Stream GetStream(String uri)
        {
            WebClient myWebClient = new WebClient();
            Stream returnStream;
            try
            {
                // Any failure, including a bad address or an unreachable server, gives null, and
                // the caller must check for it.
                returnStream = myWebClient.OpenRead(uri); //지정 uri에서 stream 정보 읽어오기
            }
            catch
            {
                return null;
            }
            return returnStream;
        }

        /// <summary>
        /// Json 정보를 Datatable로 변경
        /// </summary>
        public static DataTable MakeDataTable(Stream stream)
        {
            // The reply is written to Files\DataTable.xml under the startup folder and read back,
            // so calls made at the same time share one file.
            string directoryPath = Application.StartupPath + "\\Files";
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            string saveFileNamePath = directoryPath + "\\DataTable.xml";
            FileInfo fileInfo = new FileInfo(saveFileNamePath);
            // A read-only leftover file would make the StreamWriter below fail.
            if (fileInfo.Exists)
                fileInfo.IsReadOnly = false;

            StreamReader streamReader = new StreamReader(stream);
            string json = streamReader.ReadToEnd(); //읽어온 stream 정보 string 타입으로 전환

            // Wraps the reply under a "root" element with an XML declaration, because
            // DeserializeXmlNode needs a single root object. Example: [..] becomes
            // {"?xml":{...},"root":[..]}.
            string convertJson = @"{
              ""?xml"": {
              ""@version"": ""1.0"",
              ""@standalone"": ""no""
              },
              ""root"":" + json + "}"; //string type의 json을 xml type의 json으로 변경

            XmlDocument xmlDocument = JsonConvert.DeserializeXmlNode(convertJson); //xml type의 json을 다시 xml document 형식으로 변경
            string xmlString = xmlDocument.OuterXml; //xmlDocument를 string 형식으로 변경

            //xmlDocument를 파일로 저장
            StreamWriter streamWriter = new StreamWriter(saveFileNamePath);
            streamWriter.Write(xmlString);
            streamWriter.Flush();
            streamWriter.Close();

            DataSet dataSet = new DataSet(); //데이터 셋 선언
            // InferTypedSchema guesses column types from the values and names tables after the
            // element names.
            dataSet.ReadXml(saveFileNamePath, XmlReadMode.InferTypedSchema); //데이터 셋에 xml파일 읽어옴
            if (dataSet.Tables.Count == 0) //읽어온 데이터 셋값이 없으면 null 반환 있으면 dataSet의 dataTable 이름이 "dataTable인 것을 반환"
                return null;
            else
                return dataSet.Tables["dataTable"];
        }


        /// <summary>
        /// POST 데이터 문자열을 만듦
        /// </summary>
        /// <param name="ControllerName">컨트롤러 이름(ClassName)</param>
        /// <param name="Models">모델 이름(FieldName)</param>
        /// <param name="Values">모델 값(FieldValue)</param>
        public static string GetPostUri(string ControllerName, string[] Models, string[] Values)
        {
            // Builds a form body such as "a=1&b=2" with no "?" and no encoding; ControllerName is
            // not used.
            string uri = string.Empty;

            for (int i = 0; i < Models.Length; i++)
            {
                if (i == 0)
                {
                    uri = uri + Models[i] + "=" + Values[i];
                }
                else
                {
                    uri = uri + "&" + Models[i] + "=" + Values[i];
                }
            }

            return uri;
        }

        /// <summary>
        /// 서버에 POST 요청을 보내고 응답을 bool로 반환
        /// </summary>
        /// <param name="ControllerName">컨트롤러 이름(ClassName)</param>
        /// <param name="PostData">POST 데이터</param>
        public static bool PostUri(string ControllerName, string PostData)
        {
            HttpWebRequest request = WebRequest.Create("http://" + CertifyServerInfo + "/api/" + ControllerName) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            // The body is encoded with the system ANSI code page, not UTF-8, and the server must
            // read it the same way.
            byte[] orbyte = Encoding.Default.GetBytes(PostData);
            request.ContentLength = orbyte.Length;

            // Sending the body sits outside the try, so connection errors here throw to the caller
            // instead of returning false.
            Stream res = request.GetRequestStream();
            res.Write(orbyte, 0, orbyte.Length);
            res.Close();

            
            try
            {
                // Disposing the response closes its stream and frees the connection for the next call.
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    Stream resStream = response.GetResponseStream();
                    StreamReader streamReader = new StreamReader(resStream, Encoding.Default);
                    string hResponse = streamReader.ReadToEnd();
                    // The reply must be "True" or "False", ignoring case; any other text, an HTTP
                    // error or a network failure gives false.
                    return Convert.ToBoolean(hResponse);
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
