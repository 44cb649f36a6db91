/*
 * Checks for application updates by reading an XML list of revision elements from path and
 * comparing them with the running assembly's file version. Check parses the list into records and
 * then reports through the OnCheckingComplete callback, passing either this Updater or the caught
 * exception. IsUpdated and History sort the records and recompute their answers on each access, so
 * they reflect only what Check has already loaded.
 */
namespace MPT3Configurator.Updates {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Xml;
    using System.Reflection;

    public class Updater {
        string path;
        public OnCheckingUpdateComplete OnCheckingComplete {
            get { return onCheckingComplete; }
            set { onCheckingComplete = value; }
        }

        OnCheckingUpdateComplete onCheckingComplete;
        List<UpdateInfoRecord> infoRecordList = new List<UpdateInfoRecord>();
        public Updater(string path) {
            this.path = path;
        }

        /// <summary>
        /// XmlReader.Create accepts a file path or URI. Any exception, including one thrown by the
        /// callback on success, is caught and handed to the callback as an error. If no callback is
        /// set, the outcome is not reported at all.
        /// </summary>
        public void Check() {
            try {
                using (XmlReader xmlReader = XmlReader.Create(path))
                    ReadXMLFile(xmlReader);

                if (onCheckingComplete != null) {
                    onCheckingComplete(new UpdateCompletedArgs(this));
                }
            } catch (Exception e) {
                if (onCheckingComplete != null) {
                    onCheckingComplete(new UpdateCompletedArgs(e));
                }
            }
        }

        public bool IsUpdated {
            get {
                infoRecordList.Sort();
                return (infoRecordList.Count > 0 && infoRecordList[infoRecordList.Count - 1].Version <= FileVersion);
            }
        }

        public string History {
            get {
                return FormatUpdatesDescription();
            }
        }

        /// <summary>
        /// Trims the whole text, splits it on '\n' and trims each line, which removes indentation
        /// and any '\r'. For example, "\n    a\n    b\n  " becomes "a" and "b" on separate lines.
        /// </summary>
        string FormatDescription(string unformatted) {
            string[] lines = unformatted.Trim().Split(new char[] { '\n' });
            StringBuilder formatted = new StringBuilder(unformatted.Length);
            foreach (string str in lines) {
                formatted.AppendLine(str.Trim());
            }
            return formatted.ToString();
        }

        /// <summary>
        /// Only revisions newer than the running file version are listed, in sorted order, so the
        /// result is empty when nothing is newer.
        /// </summary>
        string FormatUpdatesDescription() {
            infoRecordList.Sort();
            StringBuilder buf = new StringBuilder();
            Version version = FileVersion;
            foreach (var record in infoRecordList) {
                if (record.Version > version) {
                    buf.AppendLine(record.ToString());
                }
            }
            return buf.ToString();
        }

        /// <summary>
        /// This is a forward-only scan. currentNode remembers the last element opened, so only text
        /// that follows the revision start tag directly is taken as its change list. Any child
        /// element inside a revision changes currentNode, and text after that child is ignored.
        /// </summary>
        void ReadXMLFile(XmlReader xmlReader) {
            string versionStr = string.Empty;
            string dateTimeStr = string.Empty;
            string changesList = string.Empty;

            string currentNode = string.Empty;
            while (xmlReader.Read()) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:  //The node is an element.
                        currentNode = xmlReader.Name;
                        // A self-closing <revision/> produces no EndElement node, so no record is
                        // added for it.
                        if (xmlReader.Name == "revision") {
                            versionStr = xmlReader.GetAttribute("number");
                            dateTimeStr = xmlReader.GetAttribute("date");
                            changesList = string.Empty;
                        }
                        break;
                    case XmlNodeType.Text:  //The node is text.
                        if (currentNode == "revision") {
                            changesList = FormatDescription(xmlReader.Value);
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (xmlReader.Name == "revision") {
                            // The change list is cleared at each revision's start, so a revision
                            // without text has an empty one.
                            UpdateInfoRecord infoRecord = new UpdateInfoRecord(versionStr, dateTimeStr, changesList);
                            infoRecordList.Add(infoRecord);
                        }
                        break;
                    case XmlNodeType.Attribute:
                        break;
                }
            }
        }

        /// <summary>
        /// This reads the AssemblyFileVersionAttribute of the assembly containing this code. If the
        /// attribute is absent, it returns Version 0.0, and a malformed version string makes the
        /// Version constructor throw.
        /// </summary>
        Version FileVersion {
            get {
                object[] customAttr = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (customAttr.Length > 0) {
                     AssemblyFileVersionAttribute attr = (AssemblyFileVersionAttribute)customAttr[0];
                     return new Version(attr.Version);
                }
                return new Version();
            }
        }
    }
}
