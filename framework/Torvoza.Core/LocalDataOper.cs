/*
 * Stores per-user string settings in an XML file, keyed by a form name and a key. Every read and
 * write reloads the whole file under one lock. A write edits the loaded document and saves all of
 * it back, creating the folder first. The document has a LocalData root holding Form elements,
 * which hold Item elements; both are matched by their Name attribute, and a value is the item's
 * inner text.
 */
using System;
using System.IO;
using System.Xml;

namespace Torvoza.Core
{
    /// <summary>
    /// The user's local settings, per form and key, in an XML file under the application data folder.
    /// </summary>
    public static class LocalDataOper
    {
        /// <summary>
        /// The lock keeps one call's load, edit and save from interleaving with another call in
        /// this process. It does nothing across processes.
        /// </summary>
        private static readonly object Sync = new object();

        private static string FilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torvoza", "LocalData.xml"); }
        }

        /// <summary>
        /// The stored value, or "" where the file or key is missing.
        /// </summary>
        public static string ReadDataXml(string formName, string key)
        {
            lock (Sync)
            {
                XmlElement item = Find(Load(), formName, key, false);
                return item == null ? "" : item.InnerText;
            }
        }

        public static void WriteDataXml(string formName, string key, string value)
        {
            lock (Sync)
            {
                XmlDocument doc = Load();
                // Find with create set to true adds any missing Form or Item element, so the
                // assignment always has a target. A null value is stored as "".
                Find(doc, formName, key, true).InnerText = value ?? "";
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                doc.Save(FilePath);
            }
        }

        private static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // A missing file leaves the document empty. Malformed XML is discarded for a fresh
                // document, so the next write replaces the file's earlier contents. Exceptions
                // other than XmlException propagate.
                if (File.Exists(FilePath)) doc.Load(FilePath);
            }
            catch (XmlException)
            {
                doc = new XmlDocument();
            }
            // Find and Child need a DocumentElement, so an empty document gets the LocalData root
            // here.
            if (doc.DocumentElement == null) doc.AppendChild(doc.CreateElement("LocalData"));
            return doc;
        }

        private static XmlElement Find(XmlDocument doc, string formName, string key, bool create)
        {
            // Null names are matched as "". GetAttribute returns "" for an absent Name attribute,
            // so "" also matches elements that have no Name.
            XmlElement form = Child(doc.DocumentElement, "Form", formName ?? "", create);
            return form == null ? null : Child(form, "Item", key ?? "", create);
        }

        private static XmlElement Child(XmlElement parent, string tag, string name, bool create)
        {
            // This is a linear scan, and the first matching element wins, so any later duplicate
            // is never read or written.
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null && e.Name == tag && e.GetAttribute("Name") == name) return e;
            }
            if (!create) return null;
            XmlElement child = parent.OwnerDocument.CreateElement(tag);
            child.SetAttribute("Name", name);
            parent.AppendChild(child);
            return child;
        }
    }
}
