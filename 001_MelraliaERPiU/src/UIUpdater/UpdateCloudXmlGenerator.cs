/*
 * Reads the application path once from a fixed config file and turns the module list file
 * dCloudModule.xml under that path into a file inventory, saved as
 * shared\componentinfo\AssemblyInfo.xml. Generator runs ReadXml, which fills the shared static
 * _corePath and _menus, and then CreateXml, which lists the core folder recursively and each menu
 * folder at its top level only. For each file, the inventory records its folder, its write time in
 * ticks, its size and its name. CreatedCloudModuleFile writes the dCloudModule.xml that ReadXml
 * reads, with the core path fixed to shared/browser. All state is static, so later calls see
 * values left by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;


namespace Melralia.ERPiU.UIUpdater
{
    /*
     <Setup>
     <Core Path="" />
     <Menus>
     <Menu  Path=""  />	
     </Menus>
     </Setup>
     */
    class UpdateCloudXmlGenerator
    {




        /// <summary>
        /// Core folder relative to the app path. If a later file lacks the attribute, the value
        /// from the previous ReadXml call is kept.
        /// </summary>
        private static string _corePath;
        /// <summary>
        /// Menu folder paths, cleared and refilled on every ReadXml call.
        /// </summary>
        private static List<string> _menus;


       /// <summary>
       /// Runs once, before the class is first used. If the config file is missing, _appPath stays
       /// null and Generator returns without doing anything.
       /// </summary>
       static UpdateCloudXmlGenerator()
       {
           
           ReadConfigFile();
       }

        public static void Generator()
        {
            // Both guards make Generator do nothing when no app path was configured or the module
            // list file does not exist.
            if (string.IsNullOrEmpty(_appPath)) return;
            string path = Path.Combine(_appPath, "dCloudModule.xml");
            if (!File.Exists(path)) return;


            // ReadXml has to run first, because CreateXml works from the _corePath and _menus it
            // fills.
            ReadXml();

            //在v1.1版本之后的web浏览器UI Assembly分包机制启用，
            //因此UIUpdater实用程序要创建一个分包更新辅助xml文件，
            //以方便下一步生成浏览器已分包UI Assembly的更新文件。
            CreateXml(_corePath, _menus);
      

        }

        private static void ReadXml()
        {

            string AppPath = _appPath;  
            string path = Path.Combine(AppPath, "dCloudModule.xml");
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(path);

            XmlNode node = doc.SelectSingleNode("Setup/Core/@Path");
            if(node!=null)
                _corePath = node.InnerText;

            if (_menus == null)
                _menus = new List<string>();
            else
                _menus.Clear();

            XmlNodeList menuNodes = doc.SelectNodes("Setup/Menus/Menu");
            foreach (XmlNode ele in menuNodes)
            {
                XmlNode sNode = ele.SelectSingleNode("@Path");
                if (sNode!=null)
                    _menus.Add(sNode.InnerText);
            }

        }


        // encoding:UTF8
        private static void CreateXml(string corePath, List<string> menus)
        {

            string AppPath = _appPath;
            // Forward slashes become backslashes before combining, so "shared/browser" becomes
            // "shared\browser" under the app path.
            string uiassemblyDir = Path.Combine(AppPath, corePath.Replace("/", "\\"));


            XmlDocument doc = new XmlDocument();

            XmlDeclaration decNode = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(decNode);

            XmlNode root = doc.CreateNode(XmlNodeType.Element, "root", "");
            doc.AppendChild(root);
         
            // The Core element is written only when the core folder exists, but the Menu element
            // is always written.
            if (Directory.Exists(uiassemblyDir))
            {
                XmlNode nodeCore = doc.CreateNode(XmlNodeType.Element, "Core", "");
                root.AppendChild(nodeCore);

                DirectoryInfo directory = new DirectoryInfo(uiassemblyDir);

                // The whole core tree is flattened under one Core element, and each File's Path
                // attribute keeps its subfolder.
                TraverceNode(doc, nodeCore, directory, uiassemblyDir);
            }

            //生成moduel 代码版目录文件
            XmlNode nodeMenu = doc.CreateNode(XmlNodeType.Element, "Menu", "");
            root.AppendChild(nodeMenu);
            foreach (string str in _menus)
            {
                string uiassemblyDir2 = Path.Combine(AppPath, str);
                // The menu path itself becomes the element name, so each path must be a valid XML
                // name or CreateNode throws.
                XmlNode e = doc.CreateNode(XmlNodeType.Element, str, "");
                nodeMenu.AppendChild(e);

                if (Directory.Exists(uiassemblyDir2))
                {
                    DirectoryInfo directory = new DirectoryInfo(uiassemblyDir2);
                    TraverceNode2(doc, e, directory, uiassemblyDir2);
                }
            }

            // The output location is fixed under the app path, its folder is created when missing,
            // and any existing file is overwritten.
            string path = AppPath + @"\shared\componentinfo\AssemblyInfo.xml";
            FileInfo fi = new FileInfo(path);
            if (!fi.Directory.Exists)
                fi.Directory.Create();
            doc.Save(path);


        }


        private static void TraverceNode(XmlDocument doc, XmlNode parent, DirectoryInfo di, string rootPath)
        {
            FileInfo[] fis = di.GetFiles("*.*", SearchOption.TopDirectoryOnly);
            foreach (FileInfo fi in fis)
            {
                XmlNode e = CrateNode(doc, parent, "File", fi, rootPath);
            }

            DirectoryInfo[] dis = di.GetDirectories("*.*", SearchOption.TopDirectoryOnly);
            foreach (DirectoryInfo de in dis)
            {
                // Subfolders get the same parent and rootPath, so their files become siblings of
                // the top-level files with a longer Path.
                TraverceNode(doc, parent, de, rootPath);
            }
        }


        /// <summary>
        /// Unlike TraverceNode, this does not descend into subfolders, so every File here gets an
        /// empty Path.
        /// </summary>
        private static void TraverceNode2(XmlDocument doc, XmlNode parent, DirectoryInfo di, string rootPath)
        {
            FileInfo[] fis = di.GetFiles("*.*", SearchOption.TopDirectoryOnly);
            foreach (FileInfo fi in fis)
            {
                XmlNode e = CrateNode(doc, parent, "File", fi, rootPath);
            }
        }

        private static XmlNode CrateNode(XmlDocument doc, XmlNode parent, string name, FileInfo fi, string rootPath)
        {
            XmlNode node = doc.CreateNode(XmlNodeType.Element, name, "");
            parent.AppendChild(node);

            // Strips the rootPath prefix from the file's folder: with root C:\App\shared\browser,
            // a file in C:\App\shared\browser\js gives "\js", and a file directly in the root
            // gives "".
            string fullDir = fi.Directory.FullName.Substring(rootPath.Length, fi.Directory.FullName.Length - rootPath.Length);
            XmlAttribute attr = doc.CreateAttribute("Path");
            attr.InnerText = fullDir;
            node.Attributes.Append(attr);

            //增加ticks 的判断， 以防止时间上的误差。
            attr = doc.CreateAttribute("LastWriteTime");
            // Ticks are 100-nanosecond intervals of the local write time, so even sub-second
            // changes alter the value.
            attr.InnerText = fi.LastWriteTime.Ticks.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute("Size");
            attr.InnerText = fi.Length.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute("Name");
            attr.InnerText = fi.Name;
            node.Attributes.Append(attr);

            return node;

        }






        private static string _appPath;
        /// <summary>
        /// Fixed location of the config file that holds the AppPath setting.
        /// </summary>
        private static string PATH = @"C:\dzdw.config";
        private static void ReadConfigFile()
        {
            if (!File.Exists(PATH))
                return;

            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(PATH);
           

            // Only the first appSettings element is read; if there is none, the indexer gives
            // null, the next call throws, and the exception surfaces from the static constructor
            // as a TypeInitializationException.
            XmlNodeList lstNode = xdoc.GetElementsByTagName("appSettings");
            lstNode = lstNode[0].SelectNodes("add");

            
            foreach (XmlNode xn in lstNode)
            {
                
                // The first add element whose key is AppPath wins.
                if (xn.Attributes["key"].Value == "AppPath")
                {
                    _appPath = xn.Attributes["value"].Value;
                    break;
                }

            }

        }



        /// <summary>
        /// Writes the module list that Generator later reads, one Menu per given path. A null or
        /// empty list writes nothing, and any failure is swallowed, so the caller cannot tell
        /// whether the file was written.
        /// </summary>
        public static void CreatedCloudModuleFile(List<string> moules)
        {

            if (moules == null || moules.Count == 0)
                return;
            try
            {
                string AppPath = _appPath;
                XmlDocument doc = new XmlDocument();
                XmlNode setupNode = doc.CreateNode(XmlNodeType.Element, "Setup", "");
                doc.AppendChild(setupNode);
                XmlNode coreNode = doc.CreateNode(XmlNodeType.Element, "Core", "");
                setupNode.AppendChild(coreNode);
                XmlAttribute attr = doc.CreateAttribute("Path");
                // Written with a forward slash; CreateXml converts it when building the folder
                // path.
                attr.InnerText = "shared/browser";
                coreNode.Attributes.Append(attr);

                XmlNode menusNode = doc.CreateNode(XmlNodeType.Element, "Menus", "");
                setupNode.AppendChild(menusNode);

                foreach (string u in moules)
                {
                    XmlNode node = doc.CreateNode(XmlNodeType.Element, "Menu", "");
                    menusNode.AppendChild(node);
                    attr = doc.CreateAttribute("Path");
                    attr.InnerText = u;
                    node.Attributes.Append(attr);
                }

                // Overwrites any existing module list file.
                doc.Save(Path.Combine(AppPath, "dCloudModule.xml"));

            }
            catch
            {
            }
        }




    }
}
