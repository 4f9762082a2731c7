/*
 * Exercises library parts of the program outside the main form: the IPcontrol key filter, the
 * ApiClient address, post and JSON helpers against the update server process from TestEnv, and the
 * COM event provider's cleanup. Controls are built and driven on the single UI thread through
 * Ui.Run, and protected or non-public members are reached by reflection so their paths can be
 * called directly. SetAppSetting must run before ApiClient is asked for addresses, since the
 * server's port is only known once TestEnv has started it.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using FnUpdateManagerCom;
using Melralia.China.Client.U1;
using Xunit;

namespace ERPiU.Tests
{
    public class LibraryTests
    {
        /// <summary>Types keys into an IPcontrol as a TextBox would: KeyPress first, then the key unless Handled.</summary>
        static string TypeKeys(IPcontrol.IPcontrol.ControlType mask, string keys)
        {
            return Ui.Run(() =>
            {
                // A new control per call, so keys typed in one case never carry into another.
                var box = new IPcontrol.IPcontrol(new Container()) { ControlMask = mask };
                // OnKeyPress is protected on Control; invoking it runs the control's KeyPress
                // handling as a typed key would.
                MethodInfo press = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                // '<' in the key strings stands for backspace, so "192<1" types 1, 9, 2,
                // backspace, 1.
                foreach (char c in keys.Replace('<', '\b'))
                {
                    var e = new KeyPressEventArgs(c);
                    press.Invoke(box, new object[] { e });
                    // A handled key was refused or dealt with by the control itself, so the
                    // default edit below is skipped.
                    if (e.Handled) continue;
                    // Otherwise the default TextBox edit is copied: a character is appended at the
                    // end, and a backspace drops the last character and puts the caret back at the
                    // end, doing nothing on empty text.
                    if (c != '\b') box.AppendText(c.ToString());
                    else if (box.Text.Length > 0) { box.Text = box.Text.Remove(box.Text.Length - 1); box.SelectionStart = box.Text.Length; }
                }
                return box.Text;
            });
        }

        /// <summary>
        /// Each row gives the mask name, the keys typed and the text left; for the port,
        /// "80a8.0&lt;0" goes 8, 0, a refused, 8, dot refused, 0, backspace removing that 0, 0,
        /// which leaves "8080".
        /// </summary>
        [Theory]
        [InlineData("IPAddress", "19216801", "192.168.01")]   // a dot placed after three digits
        [InlineData("IPAddress", "1.2.3.4.5", "1.2.3.45")]    // a fourth dot refused
        [InlineData("IPAddress", "256", "25")]                // an octet over 255 refused
        [InlineData("IPAddress", "1.1.1.2555", "1.1.1.255")]  // nothing after the fourth octet
        [InlineData("IPAddress", "1a..b2", "1.2")]            // letters and an empty octet refused
        [InlineData("IPAddress", "192<1", "192.1")]           // backspace over the automatic dot
        [InlineData("PortNumber", "80a8.0<0", "8080")]        // port: digits and backspace only
        public void IPcontrol_KeyPress_FollowsItsMask(string mask, string keys, string expected)
        {
            // The mask name is parsed into the enum so the rows above can stay plain strings.
            Assert.Equal(expected, TypeKeys((IPcontrol.IPcontrol.ControlType)Enum.Parse(typeof(IPcontrol.IPcontrol.ControlType), mask), keys));
        }

        [Fact]
        public void IPcontrol_BackspaceOverASelection_DeletesIt()
        {
            // Nothing runs after OnKeyPress here, so the removal of the selected "168" (start 4,
            // length 3) has to come from the control's own backspace handling.
            Assert.Equal("192.", Ui.Run(() =>
            {
                var box = new IPcontrol.IPcontrol(new Container()) { ControlMask = IPcontrol.IPcontrol.ControlType.IPAddress, Text = "192.168" };
                box.Select(4, 3);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('\b') });
                return box.Text;
            }));
        }

        /// <summary>
        /// Sets an appSettings value of this process at run time (ApiClient reads the calling program's appSettings,
        /// and the stand-in's port is only known now).
        /// </summary>
        static void SetAppSetting(string key, string value)
        {
            const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            Type manager = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            // configSystem is a non-public static field of ConfigurationManager holding the active
            // configuration system; whether that object has a Configuration property decides which
            // branch below is taken.
            object system = manager.GetField("configSystem", any).GetValue(null);
            PropertyInfo loaded = system.GetType().GetProperty("Configuration", any);
            if (loaded == null)
            {
                // System.Web's config system (Mono installs it once a web service call ran) keeps one read-only collection.
                var settings = (NameValueCollection)manager.GetMethod("GetSection", new[] { typeof(string) }).Invoke(null, new object[] { "appSettings" });
                // IsReadOnly is cleared through NameObjectCollectionBase's non-public setter so
                // that Set does not throw.
                typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", any).SetValue(settings, false);
                settings.Set(key, value);
                return;
            }
            // Mono's client config system builds a new collection from the loaded appSettings section on each read.
            object config = loaded.GetValue(system), section = config.GetType().GetProperty("AppSettings").GetValue(config);
            object entries = section.GetType().GetProperty("Settings").GetValue(section);
            // Remove comes first so a key set by an earlier test is replaced rather than added a
            // second time.
            entries.GetType().GetMethod("Remove").Invoke(entries, new object[] { key });
            entries.GetType().GetMethod("Add", new[] { typeof(string), typeof(string) }).Invoke(entries, new object[] { key, value });
        }

        [Fact]
        public void ApiClient_BuildsAddresses_PostsToCertifyServer()
        {
            SetAppSetting("CertifyServerInfo", "127.0.0.1:" + TestEnv.Update.Port);
            // Names and values pair up by index: userId=tester, mac=00-11.
            string[] models = { "userId", "mac" }, values = { "tester", "00-11" };
            Assert.Equal("http://127.0.0.1:" + TestEnv.Update.Port + "/api/Certify/?userId=tester&mac=00-11", ApiClient.GetUriCertify("Certify", models, values));
            // The post body is the same pairs without the address.
            string body = ApiClient.GetPostUri("Certify", models, values);
            Assert.Equal("userId=tester&mac=00-11", body);

            // PostUri returns false against the update server process, yet the request still
            // arrives, as the record shows.
            Assert.False(ApiClient.PostUri("Certify", body));
            // The record holds the request's method, path and form fields as the server parsed
            // them.
            Assert.Contains("{\"method\": \"POST /api/Certify\", \"args\": {\"userId\": \"tester\", \"mac\": \"00-11\"}}", TestEnv.Update.Record);
        }

        [Fact]
        public void ApiClient_GetStream_MakeDataTable_ReadsJsonRows()
        {
            // The reply is read from a local file through a file: URI, so no server is involved.
            string json = Path.Combine(TestEnv.NewFolder(), "reply.json");
            // MakeDataTable reads the rows under "dataTable": here two rows with NAME and QTY.
            File.WriteAllText(json, "{\"dataTable\":[{\"NAME\":\"a\",\"QTY\":\"1\"},{\"NAME\":\"b\",\"QTY\":\"2\"}]}");
            DataTable table;
            using (Stream stream = ApiClient.GetStream(new Uri(json).AbsoluteUri))
                table = ApiClient.MakeDataTable(stream);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("b", table.Rows[1]["NAME"]);
            // Converted so the check holds whatever column type MakeDataTable gave QTY.
            Assert.Equal(2, Convert.ToInt32(table.Rows[1]["QTY"]));
            // Port 1 has no listener, and GetStream reports the failed request as null rather than
            // by throwing.
            Assert.Null(ApiClient.GetStream("http://127.0.0.1:1/none"));
        }

        [Fact]
        public void FnUpdateEvents_DisposeUnadvisesEverySink()
        {
            // The interop assembly's generated event provider is not public, so it is found by
            // name and built around the fake connection point container.
            Type provider = typeof(CFileUpdateObject).Assembly.GetType("FnUpdateManagerCom._IFileUpdateObjectEvents_EventProvider");
            var point = new ConnectionPoint();
            var events = (_IFileUpdateObjectEvents_Event)Activator.CreateInstance(provider, point);
            // Each += advises one sink; ConnectionPoint hands out cookies 1 then 2.
            events.foDownloadError += m => { };
            events.foInstallComplete += () => { };
            try { ((IDisposable)events).Dispose(); }
            catch (ArgumentException) { }   // Marshal.ReleaseComObject takes only a COM object, not this one
            // Dispose has to unadvise both cookies, and the record shows them in the order they
            // were added.
            Assert.Equal("1 2", string.Join(" ", point.Unadvised));
        }

        /// <summary>The component's connection point, as far as the event provider uses it.</summary>
        class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// The cookies passed to Unadvise, in call order.
            /// </summary>
            public System.Collections.Generic.List<int> Unadvised = new System.Collections.Generic.List<int>();
            int _cookie;
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { ppCP = this; }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            /// <summary>
            /// Cookies start at 1 and count up by one per Advise.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++_cookie; }
            public void Unadvise(int dwCookie) { Unadvised.Add(dwCookie); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }
        }
    }
}
