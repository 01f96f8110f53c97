/*
 * Keeps a vehicle list and reads or writes it as XML in the file named by the caller, inside
 * CanMain.DATA_FILE_DIR. load replaces the list, sorts the vehicles with Utils.vehicle_sorter and,
 * within each vehicle, its ECU and PID group lists, then logs the count through the parent's
 * appendText. save writes the list as it stands, unsorted. File and XML errors inside the try
 * blocks show a message box, and save then returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using CanApp.DataMgmt.XmlClass;

namespace CanApp.DataMgmt {
    public class VehicleFileAccess {

        private CanMain parent;
        /// <summary>
        /// Set once by the constructor and joined to DATA_FILE_DIR with no separator added.
        /// </summary>
        private string filename;
        /// <summary>
        /// load assigns a new list, so references taken before a load keep the old vehicles.
        /// </summary>
        public List<vehicle> vehicles { get; private set; } //this is where we store the vehicles

        public VehicleFileAccess(CanMain parent, string filename) {
            this.parent = parent;
            this.filename = filename;
            vehicles = new List<vehicle>(); //init empty list
        }

        //saves the vehicles to file in xml format
        public bool save() {
            bool success = false;

            XmlSerializer xms = new XmlSerializer(vehicles.GetType());
            TextWriter sw = null;
            try {
                sw = new StreamWriter(CanMain.DATA_FILE_DIR + filename);
                xms.Serialize(sw, vehicles);
                success = true;
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Save failed");
            } finally {
                // Closing in finally releases the file even when serialization fails.
                if (sw != null) { sw.Close(); }
            }
            return success;
        }

        //loads the vehicles from file in xml format, sorted by name, each with its ECUs and PID groups sorted
        public void load() {
            parent.appendText("Loading Vehicles.\r\n");

            // Reset first, so after a failed read the sort and loop below run over an empty list.
            vehicles = new List<vehicle>();
            XmlSerializer xms = new XmlSerializer(vehicles.GetType());
            xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
            StreamReader sr = null;
            try {
                sr = new StreamReader(CanMain.DATA_FILE_DIR + filename);
                vehicles = (List<vehicle>)xms.Deserialize(sr);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Load failed");
            } finally {
                if (sr != null) { sr.Close(); }
            }

            vehicles.Sort(Utils.vehicle_sorter);
            foreach (vehicle v in vehicles) {
                // Sorted here on load, so code reading a loaded vehicle sees ordered ECUs and PID
                // groups; vehicles added later are not sorted until the next load.
                v.ecus.Sort(Utils.eculist_sorter);
                v.pidgroups.Sort(Utils.pidgroups_sorter);
            }
            parent.appendText(vehicles.Count + " Vehicles Loaded from XML file.\r\n");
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
