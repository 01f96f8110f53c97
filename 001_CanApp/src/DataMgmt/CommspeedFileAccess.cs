/*
 * Holds a list of commspeed objects and moves it to and from an XML file under
 * CanMain.DATA_FILE_DIR using XmlSerializer. load replaces and sorts the list with
 * Utils.commspeed_sorter, reporting progress through the owning CanMain's appendText; save writes
 * the current list back. Both attach the same four serializer event handlers, which only log
 * unexpected XML. I/O and parsing errors are shown in a message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using CanApp.DataMgmt.XmlClass;

namespace CanApp.DataMgmt
{
	public class CommspeedFileAccess
	{
		private CanMain parent;
		private string filename;
		/// <summary>
		/// The setter is private and load assigns a new list, so a reference taken before load
		/// still points at the old list.
		/// </summary>
		public List<commspeed> commspeeds { get; private set; }

		public CommspeedFileAccess(CanMain parent, string filename)
		{
			this.parent = parent;
			this.filename = filename;
			this.commspeeds = new List<commspeed>();
		}


		// Save the commspeed list as XML in a file
		public bool save()
		{
			bool result = false;

			// The serializer type comes from the list at run time, so it is always
			// List<commspeed>.
			XmlSerializer xms = new XmlSerializer(commspeeds.GetType());
			xms.UnknownNode += new XmlNodeEventHandler(this.xms_UnknownNode);
			xms.UnknownAttribute += new XmlAttributeEventHandler(this.xms_UnknownAttribute);
			xms.UnknownElement += new XmlElementEventHandler(this.xms_UnknownElement);
			xms.UnreferencedObject += new UnreferencedObjectEventHandler(this.xms_UnreferencedObject);

			StreamWriter sw = null;
			try
			{
				// The path is plain string concatenation, so DATA_FILE_DIR must end with a
				// directory separator for the file to land inside that directory.
				sw = new StreamWriter(CanMain.DATA_FILE_DIR + this.filename);
				xms.Serialize(sw, commspeeds);
				// Set only after Serialize returns; any exception leaves result false, which is
				// how the caller learns of the failure.
				result = true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Save failed");
			}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}

			return result;
		}


		// Load the Commspeeds from an XML file in the data directory
		public void load()
		{
			parent.appendText("Loading Commspeeds.\r\n");
			// Reset before reading, so a missing or malformed file leaves an empty list rather
			// than the previous contents, and the sort and count below still run.
			this.commspeeds = new List<commspeed>();

			XmlSerializer xms = new XmlSerializer(commspeeds.GetType());
			xms.UnknownNode += new XmlNodeEventHandler(this.xms_UnknownNode);
			xms.UnknownAttribute += new XmlAttributeEventHandler(this.xms_UnknownAttribute);
			xms.UnknownElement += new XmlElementEventHandler(this.xms_UnknownElement);
			xms.UnreferencedObject += new UnreferencedObjectEventHandler(this.xms_UnreferencedObject);

			StreamReader sr = null;
			try
			{
				sr = new StreamReader(CanMain.DATA_FILE_DIR + this.filename);
				parent.appendText("sr=" + sr + "\r\n");
				commspeeds = (List<commspeed>)xms.Deserialize(sr);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Load failed");
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}

			// Runs after success and failure alike; after a failed load it sorts the empty list
			// and reports 0.
			commspeeds.Sort(Utils.commspeed_sorter);
			parent.appendText(commspeeds.Count + " Commspeeds Loaded from XML file.\r\n");
		}


		#region dump
		/// <summary>
		/// The serializer raises these events for XML it cannot map onto commspeed. They only log,
		/// so such content is skipped and the load continues.
		/// </summary>
		protected void xms_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			parent.appendText("Unknown Node:" + e.Name + "\t" + e.Text + "\r\n");
		}


		protected void xms_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			XmlAttribute attr = e.Attr;
			parent.appendText("Unknown Attribute:" + attr.Name + "\t" + attr.Value + "\r\n");
		}


		protected void xms_UnknownElement(object sender, XmlElementEventArgs e)
		{
			XmlElement xel = e.Element;
			parent.appendText("Unknown Element:" + xel.Name + "\t" + xel.InnerText + "\r\n");
		}


		protected void xms_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
		{
			parent.appendText("Unreferenced object:" + e.UnreferencedId + "\r\n");
		}
		#endregion
	}
}
