/*
 * Keeps the IOCTL parameter list in memory and writes it to, or reads it from, parameters.xml in
 * CanMain.DATA_FILE_DIR with XmlSerializer. load replaces the list, sorts it with
 * Utils.parameterlist_sorter and logs its progress and any unknown XML elements through the
 * parent's appendText; save writes the list as it stands. File and XML errors inside the try
 * blocks are shown in a message box, and save then returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using CanApp.DataMgmt.XmlClass;

namespace CanApp.DataMgmt {
    public class ParametersFileAccess {

        private CanMain parent;
        /// <summary>
        /// Joined to DATA_FILE_DIR by plain string concatenation, with no separator added.
        /// </summary>
        private string filename = "parameters.xml";
        /// <summary>
        /// load assigns a new list rather than clearing this one, so references taken before a load
        /// keep the old contents.
        /// </summary>
        public List<parameteritem> paramlist { get; private set; } //this is where we store the IOCTL parameters

        public ParametersFileAccess(CanMain parent) {
            this.parent = parent;
            paramlist = new List<parameteritem>(); //init empty list
        }

        //saves paramlist to file in xml format
        public bool save() {
            bool success = false;

            XmlSerializer xms = new XmlSerializer(paramlist.GetType());
            TextWriter sw = null;
            try {
                sw = new StreamWriter(CanMain.DATA_FILE_DIR + filename);
                xms.Serialize(sw, paramlist);
                success = true;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Save failed");
            } finally {
                // Closing in finally releases the file even when serialization fails.
                if (sw != null) { sw.Close(); }
            }
            return success;
        }

        //loads paramlist from file in xml format, sorted by id
        public void load() {
            parent.appendText("Loading Parameters.\r\n");

            // Reset before reading, so a failed load leaves an empty list instead of the previous
            // one, and the sort and count below still run on it.
            paramlist = new List<parameteritem>();
            XmlSerializer xms = new XmlSerializer(paramlist.GetType());
            xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            StreamReader sr = null;
            try {
                sr = new StreamReader(CanMain.DATA_FILE_DIR + filename);
                paramlist = (List<parameteritem>)xms.Deserialize(sr);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Load failed");
            } finally {
                if (sr != null) { sr.Close(); }
            }

            paramlist.Sort(Utils.parameterlist_sorter);
            parent.appendText(paramlist.Count + " Parameters Loaded from XML file.\r\n");
        }

        /// <summary>
        /// Logs each element the serializer cannot map to a field, with its text; loading continues
        /// past it.
        /// </summary>
        protected void xms_UnknownElement(object sender, XmlElementEventArgs e) {
            System.Xml.XmlElement elem = e.Element;
            parent.appendText("Unknown Element:" + elem.Name + "\t" + elem.InnerText + "\r\n");
        }
    }
}
