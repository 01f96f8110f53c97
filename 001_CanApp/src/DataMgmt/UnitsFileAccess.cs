/*
 * Keeps a list of unit items as XML in a file under CanMain.DATA_FILE_DIR, with XmlSerializer
 * reading or writing the whole list at once. load replaces the list with the file's contents,
 * sorts it and reports progress through the parent form's appendText; save writes the current list
 * back. Both attach the same four serializer event handlers at the end, which log unknown or
 * unreferenced content to that parent output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;

using CanApp.Data;

namespace CanApp.DataMgmt {
  public class UnitsFileAccess {

    /* main form */
    private CanMain parent;
    /// <summary>
    /// Joined to CanMain.DATA_FILE_DIR by plain string concatenation in both save and load.
    /// </summary>
    private string filename;

    //list to hold file contents
    public List<XmlClass.unititem> unitslist { get; private set; }

    /* constructor */
    public UnitsFileAccess(CanMain parent, string filename) {
      this.parent = parent;
      this.filename = filename;

      // Starts empty, so save and unitslist.Count work before any load.
      unitslist = new List<XmlClass.unititem>();
    }

    /*
     * Save file
     */
    public bool save() {
        // Returns true only when serialization finished. Any exception is shown in a message box
        // and yields false instead of propagating.
        bool success = false;

        //Feed an XmlSerializer with the list's type
        //and get an output file stream
        XmlSerializer xms = new XmlSerializer(unitslist.GetType());
        xms.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
        xms.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
        xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
        xms.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);
        TextWriter writer = null;
        try {
            // StreamWriter creates the file or overwrites an existing one.
            writer = new StreamWriter(CanMain.DATA_FILE_DIR + filename);

            xms.Serialize(writer, unitslist);
            success = true;
        } catch (Exception e) {
            MessageBox.Show(e.Message, "Save failed");
        }
        finally {
            // writer stays null if opening the file failed, hence the check before Close.
            if (writer != null) {
                writer.Close();
            }
        }
        return (success);
    }

    /**
     * Load file
     */
    public void load() {
        parent.appendText("Loading Units.\r\n");

        // Reset first, so a failed read leaves an empty list rather than the previous contents.
        unitslist = new List<XmlClass.unititem>();

        //Feed an XmlSerializer with the list's type
        //and get an input file stream
        XmlSerializer xms = new XmlSerializer(unitslist.GetType());
        xms.UnknownNode += new XmlNodeEventHandler(xms_UnknownNode);
        xms.UnknownAttribute += new XmlAttributeEventHandler(xms_UnknownAttribute);
        xms.UnknownElement += new XmlElementEventHandler(xms_UnknownElement);
        xms.UnreferencedObject += new UnreferencedObjectEventHandler(xms_UnreferencedObject);
        StreamReader sr = null;
        try {
            sr = new StreamReader(CanMain.DATA_FILE_DIR + filename);
            parent.appendText("sr=" + sr + "\r\n");
            // The cast holds because the serializer was built for this same list type.
            unitslist = (List<XmlClass.unititem>) xms.Deserialize(sr);
        } catch (Exception e) {
            MessageBox.Show(e.Message, "Load failed");
        }
        finally {
            if (sr != null) {
                sr.Close();
            }
        }
        // Also runs after a failed read, sorting the empty list, so the count logged next is 0 in
        // that case.
        unitslist.Sort(new Comparison<XmlClass.unititem>(Utils.unitlist_sorter));
        parent.appendText(unitslist.Count + " Units Loaded from XML file.\r\n");
    }

    /// <summary>
    /// These handlers only log; the serializer skips the unrecognized content and carries on
    /// reading.
    /// </summary>
    protected void xms_UnknownNode(object sender, XmlNodeEventArgs e) {
        parent.appendText("Unknown Node:" + e.Name + "\t" + e.Text + "\r\n");
    }

    protected void xms_UnknownAttribute(object sender, XmlAttributeEventArgs e) {
        XmlAttribute attr = e.Attr;

        parent.appendText("Unknown Attribute:" + attr.Name + "\t" + attr.Value + "\r\n");
    }

    protected void xms_UnknownElement(object sender, XmlElementEventArgs e) {
        XmlElement elem = e.Element;

        parent.appendText("Unknown Element:" + elem.Name + "\t" + elem.InnerText + "\r\n");
    }

    protected void xms_UnreferencedObject(object sender, UnreferencedObjectEventArgs e) {
        parent.appendText("Unreferenced object:" + e.UnreferencedId + "\r\n");
    }
  }
}
