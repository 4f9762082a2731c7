/*
 * Compares the files directly in shared\browser with the previous inventory in
 * shared\componentinfo\AssemblyInfo.txt and logs each one as Add, Update or None. It then rewrites
 * that inventory from a recursive scan and saves the log as a time-stamped XML file under
 * Log\VersionMng. All paths are derived once in the static constructor from the AppPath setting,
 * read through XmlConfigReader. The comparison has to come before the rewrite, because
 * CreateNewAssemblyTextFile overwrites the file that GetAssemblyFromListFile reads. Files removed
 * since the last run are not reported, since only current files are walked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
namespace Melralia.ERPiU.UIUpdater
{
	internal class UpdateXmlGenerator
	{
		private static string ApplicationPath;
		private static string BackUpDir;
		private static string BrowserAssemblyDirectory;
		private static string UserDirectory;
		private static string ComponentInfoDir;

		private static string XmlLogPath;//Log xml file
		private static string LogFile;
		private static string LogFile2;

		static UpdateXmlGenerator()
		{
           // GetValue returns null on any failure; concatenating null gives root-relative paths
           // such as "\BackUp\ComponentUpgrade".
           ApplicationPath = new XmlConfigReader().GetValue(@"c:\dzdw.config", "AppPath");

			BackUpDir = ApplicationPath + "\\BackUp\\ComponentUpgrade";
			BrowserAssemblyDirectory = ApplicationPath + "\\shared\\browser";
			UserDirectory = ApplicationPath + "\\shared\\users";
			ComponentInfoDir = ApplicationPath + "\\shared\\componentinfo";

			// The stamp is taken once, at class initialization, so repeated Generator calls in one
			// process write to the same LogFile.
			string strDate = DateTime.Now.ToString("yyyyMMddHHmmss");
			XmlLogPath = ApplicationPath + "\\Log\\VersionMng\\";
			LogFile = XmlLogPath + strDate + ".xml";
			LogFile2 = strDate + ".xml";

			if (Directory.Exists(ApplicationPath + "\\Log\\VersionMng"))
				Directory.CreateDirectory(ApplicationPath + "\\Log\\VersionMng");
		}

		public static void Generator()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateNode(XmlNodeType.Element, "ROOT", "");
			doc.AppendChild(root);

			XmlNode cfNode = doc.CreateNode(XmlNodeType.Element, "Configuration", "");
			root.AppendChild(cfNode);
			XmlNode apNode = doc.CreateNode(XmlNodeType.Element, "ApplicationPath", "");
			apNode.InnerText = ApplicationPath;
			cfNode.AppendChild(apNode);
			XmlNode bdNode = doc.CreateNode(XmlNodeType.Element, "BrowserAssemblyDirectory", "");
			bdNode.InnerText = BrowserAssemblyDirectory;
			cfNode.AppendChild(bdNode);
			XmlNode bNode = doc.CreateNode(XmlNodeType.Element, "BackUpDir", "");
			bNode.InnerText = BackUpDir;
			cfNode.AppendChild(bNode);
			XmlNode cdNode = doc.CreateNode(XmlNodeType.Element, "ComponentInfoDir", "");
			cdNode.InnerText = ComponentInfoDir;
			cfNode.AppendChild(cdNode);
			XmlNode uNode = doc.CreateNode(XmlNodeType.Element, "UserDirectory", "");
			uNode.InnerText = UserDirectory;
			cfNode.AppendChild(uNode);
			XmlNode lNode = doc.CreateNode(XmlNodeType.Element, "LogFile", "");
			lNode.InnerText = LogFile;
			cfNode.AppendChild(lNode);
			XmlNode mNode = doc.CreateNode(XmlNodeType.Element, "Mode", "");
			mNode.InnerText = "Upgrade Components 2";
			cfNode.AppendChild(mNode);

			// Only top-level files are compared, and a missing browser folder makes GetFiles
			// throw.
			FileInfo[] infos = GetFiles(BrowserAssemblyDirectory);
			CompareComponents(infos, doc, root);

			// Must follow CompareComponents, since it overwrites the inventory that the comparison
			// reads.
			CreateNewAssemblyTextFile(doc, root);

			string dir = Path.GetDirectoryName(LogFile);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			// Overwrites the log. InnerXml carries no XML declaration, because none was added to
			// the document.
			using (StreamWriter sw = new StreamWriter(LogFile, false, Encoding.UTF8))
			{
				sw.Write(doc.InnerXml);
			}
		}

		// update Strategy
		private static void CompareComponents(FileInfo[] files, XmlDocument doc, XmlNode root)
		{
			//Get Assembly Directory
			Dictionary<string, string> dictionary = GetAssemblyFromListFile();
			XmlNode nodeL = doc.CreateNode(XmlNodeType.Element, "Checking", "");
			root.AppendChild(nodeL);
			for (int i = 0; i < files.Length; i++)
			{
				FileInfo info = files[i];
				// The stored stamps are write times, so the write time is compared.
				string n2 = info.LastWriteTime.ToString("yyyyMMddHHmmss");

				// A file missing from the previous inventory has no stamp and is logged as "Add".
				string oldLastWriteTime;
				dictionary.TryGetValue(info.Name, out oldLastWriteTime); //取出以前的时间戳
				XmlNode eL = doc.CreateNode(XmlNodeType.Element, "Item", "");
				nodeL.AppendChild(eL);
				XmlNode nN = doc.CreateNode(XmlNodeType.Element, "Name", "");
				nN.InnerText = info.Name;
				eL.AppendChild(nN);
				XmlNode nT = doc.CreateNode(XmlNodeType.Element, "Type", "");
				// Stamps are compared as strings at one-second precision, so a file rewritten
				// within the same second as its stored stamp is logged as "None".
				if (dictionary.ContainsKey(info.Name))
				{
					if (oldLastWriteTime != info.LastWriteTime.ToString("yyyyMMddHHmmss"))
						nT.InnerText = "Update";
					else
						nT.InnerText = "None";
				}
				else
				{
					nT.InnerText = "Add";
				}
				eL.AppendChild(nT);
				XmlNode nW = doc.CreateNode(XmlNodeType.Element, "LastWriteTime", "");

				nW.InnerText = n2;
				eL.AppendChild(nW);
			}
		}

		//read AssemblyInfo.txt
		private static Dictionary<string, string> GetAssemblyFromListFile()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			try
			{
				string path = ComponentInfoDir + @"\AssemblyInfo.txt";

				if (!File.Exists(path))
					return dictionary;

				using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
				{
					// Each line looks like "#name|shared/browser/sub/||yyyyMMddHHmmss|size";
					// dropping the "#" and splitting on '|' puts the name at [0], the folder at [1]
					// and the stamp at [3].
					while (sr.Peek() > -1)
					{
						string p = sr.ReadLine();

						// Drops the first character, the "#". An empty line makes Substring throw,
						// which ends the read at the catch.
						string pl = p.Substring(1, p.Length - 1);

						// A line with fewer than two '|' separators throws on ap[1], and a
						// matching line with fewer than four fields throws on ap[3]; either ends
						// the read at the catch.
						string[] ap = pl.Split(new char[] { '|' });
						// The key is the bare file name and only top-level files are compared, so
						// files of the same name in subfolders are left out.
						if (ap[1] == "shared/browser/")
							dictionary[ap[0]] = ap[3];
					}
				}
				return dictionary;
			}
			catch (Exception)
			{
				// Any read or parse error returns the entries gathered so far, so files not yet
				// read are logged as "Add".
				return dictionary;
			}
		}


		private static FileInfo[] GetFiles(string directory)
		{
			// Full paths of the top-level files, including hidden and system files. WriteFileInfo
			// skips those, so such a file has no stored stamp and is logged as "Add" on every run.
			string[] filenames = Directory.GetFiles(directory);
			FileInfo[] infos = new FileInfo[filenames.Length];
			for (int i = 0; i < filenames.Length; i++)
			{
				infos[i] = new FileInfo(filenames[i]);
			}
			return infos;
		}


		/// <summary>
		/// The Result node receives either a success text or the exception text; Generator ignores
		/// the returned flag.
		/// </summary>
		private static bool CreateNewAssemblyTextFile(XmlDocument doc, XmlNode root)
		{
			string path = ComponentInfoDir;
			if (!Directory.Exists(path)) // If not exist, to create this directory.
			{
				Directory.CreateDirectory(path);
			}

			path += "\\AssemblyInfo.txt";
			string assemblyPath = BrowserAssemblyDirectory;
			XmlNode nodeL = doc.CreateNode(XmlNodeType.Element, "Result", "");
			root.AppendChild(nodeL);
			try
			{
				// Overwrites the inventory; if WriteFileInfo throws partway, the file keeps only
				// the lines written so far.
				using (StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8))
				{
					// write to a file.
					WriteFileInfo(assemblyPath, sw);
				}

				nodeL.InnerText = "To Create File Successed";
				return true;
			}
			catch (Exception v)
			{
				nodeL.InnerText = v.ToString();
				return false;
			}
		}

		private static void WriteFileInfo(string dir, StreamWriter sw)
		{
			// Lower-cases the folder before replacing the browser root, so
			// ApplicationPath\shared\browser\Js becomes "shared/browser/js". The root itself
			// becomes "shared/browser", and with the "/" appended it matches the filter in
			// GetAssemblyFromListFile.
			string dirLast = dir.ToLower().Replace(BrowserAssemblyDirectory.ToLower(), "shared/browser").Replace("\\", "/");

			FileInfo[] files = new DirectoryInfo(dir).GetFiles();
			foreach (FileInfo fi in files)
			{
				// Hidden and system files are left out of the inventory.
				if ((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden && (fi.Attributes & FileAttributes.System) != FileAttributes.System)
				{
					// The third field stays empty, and Length is the size in bytes.
					string v = "#" + fi.Name + "|" + dirLast + "/" + "||" + fi.LastWriteTime.ToString("yyyyMMddHHmmss") + "|" + fi.Length;

					sw.WriteLine(v);
				}
			}

			// Files of each folder are written before its subfolders, depth first.
			string[] ds = Directory.GetDirectories(dir);
			foreach (string d in ds)
			{
				WriteFileInfo(d, sw);
			}
		}
	}
}
