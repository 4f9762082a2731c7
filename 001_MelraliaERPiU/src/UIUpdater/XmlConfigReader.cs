/*
 * Returns the value attribute of the first add element under the first appSettings element whose
 * key matches, or null when no key matches or the file cannot be loaded or parsed.
 */
using System;
using System.Xml;

namespace Melralia.ERPiU.UIUpdater
{
    class XmlConfigReader
    {
        public string GetValue(string filePath, string key)
        {
            string strResult = null;
            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.Load(filePath);

                //选择名称匹配的结点
                XmlNodeList lstNode = xdoc.GetElementsByTagName("appSettings");
                lstNode = lstNode[0].SelectNodes("add");

                //遍历匹配的结点

                foreach (XmlNode xn in lstNode)
                {
                    // The match is exact and case-sensitive. An add element without a key
                    // attribute throws here, and the catch then returns null for the whole lookup.
                    if(xn.Attributes["key"].Value ==key)
                        return xn.Attributes["value"].Value;

                }

                return strResult;
            }
            catch (Exception)
            {
                return strResult;
            }


        }

    }
}
