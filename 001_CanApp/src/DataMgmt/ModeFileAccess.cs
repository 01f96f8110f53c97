/*
 * Saves and loads the list of modeitem records as XML in a file under CanMain.DATA_FILE_DIR,
 * reporting progress and unexpected XML content to the parent CanMain's text output. load replaces
 * the list with the file's contents and sorts it, and save serializes the current list whole,
 * overwriting the file. Failures in either are shown in a message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace CanApp.DataMgmt
{
    class ModeFileAccess
    {
        private CanMain parent;
        private string filename;
        public static String[] rawmodes = {
                        "0x01 Show current data",
                        "0x02 Show freeze frame data",
                        "0x03 Show stored Diagnostic Trouble Codes",
                        "0x04 Clear Diagnostic Trouble Codes and stored values",
                        "0x05 Test results, oxygen sensor monitoring (non CAN only)",
                        "0x06 Test results, other component/system monitoring (Test results, oxygen sensor monitoring for CAN only)",
                        "0x07 Show pending Diagnostic Trouble Codes (detected during current or last driving cycle)",
                        "0x08 Control operation of on-board component/system",
                        "0x09 Request vehicle information",
                        "0x0A Permanent DTC's (Cleared DTC's)",
                        "0x7F Error Response"   
        };
        
        /// <summary>
        /// Replaced by a new list on each load, so references taken before load no longer track the
        /// current data.
        /// </summary>
        public List<XmlClass.modeitem> modegroups { get; private set; }

        public ModeFileAccess(CanMain parent, string filename)
        {
            this.parent = parent;
            this.filename = filename;
            modegroups = new List<XmlClass.modeitem>();
        }

        public void initModes()
        {
        }

        public Boolean save()
        {
            Boolean success = false;
            XmlSerializer s = new XmlSerializer(modegroups.GetType());
            s.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
            s.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
            s.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            s.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);

            TextWriter w = null;
            try
            {
                // The directory and name are joined by plain concatenation, so the directory
                // constant must end with its own separator; an existing file is overwritten.
                w = new StreamWriter(CanMain.DATA_FILE_DIR + this.filename);
                s.Serialize(w, this.modegroups);
                // Set only after Serialize completes, so any exception leaves the result false.
                success = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Save failed");
            }
            finally
            {
                // The writer stays null if opening the file failed, hence the check before
                // closing.
                if (w != null)
                {
                    w.Close();
                }
            }
            return success;
        }

        public void load()
        {
            parent.appendText("Loading Modes.\r\n");
            // Reset first so that if the file is missing or malformed, Deserialize throws before
            // assigning and the list stays empty; the sort then does nothing and the count
            // reported is 0.
            modegroups = new List<XmlClass.modeitem>();
            XmlSerializer s = new XmlSerializer(modegroups.GetType());
            s.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
            s.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
            s.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            s.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);

            StreamReader r = null;
            try
            {
                r = new StreamReader(CanMain.DATA_FILE_DIR + this.filename);
                parent.appendText("sr=" + r + "\r\n");
                modegroups = (List<XmlClass.modeitem>)s.Deserialize(r);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Load failed");
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            // Sorted with a comparison from Utils, so the order in memory, and in the next save,
            // follows that rule rather than the file.
            this.modegroups.Sort(new Comparison<XmlClass.modeitem>(Utils.modegroups_sorter));
            parent.appendText(modegroups.Count + " Modes Loaded from XML file.\r\n");
        }

        protected void xms_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            // Logs XML the deserializer can't map onto modeitem, which is dropped from the loaded
            // data rather than stopping the load.
            parent.appendText("Unknown Node:" +   e.Name + "\t" + e.Text+ "\r\n");
        }

        protected void xms_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            System.Xml.XmlAttribute attr = e.Attr;
             parent.appendText("Unknown Attribute:" +
           attr.Name + "\t" + attr.Value+ "\r\n");
        }

        protected void xms_UnknownElement(object sender, XmlElementEventArgs e)
        {
            System.Xml.XmlElement elem = e.Element;
             parent.appendText("Unknown Element:"  +  elem.Name + "\t" + elem.InnerText+ "\r\n");
        }

        protected void xms_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
             parent.appendText("Unreferenced object:" + e.UnreferencedId + "\r\n");
        }
    }
}
