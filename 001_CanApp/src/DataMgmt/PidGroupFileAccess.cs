/*
 * Keeps a list of pidgroup objects in memory and stores it as XML in a file under
 * CanMain.DATA_FILE_DIR using XmlSerializer. load replaces the list with the file's contents, then
 * sorts the groups, each group's pids and each pid's sensors with the Utils comparers, and reports
 * totals through the parent's appendText. save writes the current list back to the same file.
 * Unknown XML content is logged to the parent and does not stop the process, while I/O or parse
 * errors show a message box instead of throwing.
 */
using CanApp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CanApp.DataMgmt.XmlClass;

namespace CanApp.DataMgmt {
    public class PidGroupFileAccess {

        private CanMain parent;
        /// <summary>
        /// Appended directly to CanMain.DATA_FILE_DIR with no separator added, so it is a name
        /// relative to that directory.
        /// </summary>
        private string filename;
        public List<pidgroup> pidgrouplist { get; private set; } //this is where we store Pid Groups
        
        public PidGroupFileAccess(CanMain parent, string filename) {
            this.parent = parent;
            this.filename = filename; 
            pidgrouplist = new List<pidgroup>(); //init empty list                        
        }

        //saves pidgrouplist to file in xml format
        public bool save() {
            bool success = false;

            XmlSerializer xms = new XmlSerializer(pidgrouplist.GetType());
            xms.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
            xms.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
            xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            xms.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);
            TextWriter sr = null;
            try {
                // StreamWriter creates the file or overwrites it, so the previous contents are
                // replaced.
                sr = new StreamWriter(CanMain.DATA_FILE_DIR + filename);
                xms.Serialize(sr, pidgrouplist);
                success = true;
            } catch (Exception ex) { 
                MessageBox.Show(ex.Message, "Save failed"); 
            } finally {
                // Closing in finally releases the file even when Serialize throws partway, which
                // can leave a partly written file.
                if (sr != null) { sr.Close(); }
            }

            // True only when Serialize finished without an exception.
            return success;
        }
        //loads pidgrouplist from file in xml format
        public void load() {          
            
            parent.appendText("Loading PID Groups.\r\n");

            // Reset first so that, if opening or deserializing fails, the list stays empty and the
            // code below sorts and counts nothing.
            pidgrouplist = new List<pidgroup>();
            XmlSerializer xms = new XmlSerializer(pidgrouplist.GetType());
            xms.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
            xms.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
            xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            xms.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);
            StreamReader sr = null;
            try {
                sr = new StreamReader(CanMain.DATA_FILE_DIR+filename);
                parent.appendText("sr=" + sr + "\r\n");
                pidgrouplist = (List<pidgroup>)xms.Deserialize(sr);
            } catch (Exception ex) { 
                MessageBox.Show(ex.Message, "Load failed"); 
            } finally {
                if (sr != null) { sr.Close(); }
            }

            int sensorcount = 0;
            int pidcount = 0;

            pidgrouplist.Sort(Utils.pidgroups_sorter);
            foreach (pidgroup pg in pidgrouplist) {
                // Counts the pid entries in every group, so groups holding 3 and 2 pids give 5.
                pidcount += pg.pids.Count;
                pg.pids.Sort(Utils.pidlist_sorter);
                foreach (pidgroup.pidlist pl in pg.pids) {
                    sensorcount += pl.sensors.Count;
                    pl.sensors.Sort(Utils.sensordata_sorter);
                }
            }

            parent.appendText(pidgrouplist.Count + " PID Groups with a total of " + pidcount + " and " + sensorcount + " sensors Loaded from XML file.\r\n");
        }

        /// <summary>
        /// Called by the serializer for input that does not map to the pidgroup classes; it only
        /// logs, and deserialization carries on.
        /// </summary>
        protected void xms_UnknownNode(object sender, XmlNodeEventArgs e) {
            parent.appendText("Unknown Node:" + e.Name + "\t" + e.Text + "\r\n");
        }
        protected void xms_UnknownAttribute(object sender, XmlAttributeEventArgs e) {
            System.Xml.XmlAttribute attr = e.Attr;
            parent.appendText("Unknown Attribute:" + attr.Name + "\t" + attr.Value + "\r\n");
        }
        protected void xms_UnknownElement(object sender, XmlElementEventArgs e) {
            System.Xml.XmlElement elem = e.Element;
            parent.appendText("Unknown Element:" + elem.Name + "\t" + elem.InnerText + "\r\n");
        }
        protected void xms_UnreferencedObject(object sender, UnreferencedObjectEventArgs e) {
            parent.appendText("Unreferenced object:" + e.UnreferencedId + "\r\n");
        }
    }
}
