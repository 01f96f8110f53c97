/*
 * Keeps a name-keyed set of preference records in memory and moves it to and from an XML file
 * under CanMain.DATA_FILE_DIR. save writes the dictionary's values as one serialized list, and
 * load reads such a list back and rebuilds the dictionary, keyed by each record's name. Failures
 * on either side are shown in a message box. XML that the serializer cannot map is logged through
 * the parent's appendText.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace CanApp.DataMgmt
{
  public class PreferencesFileAccess
  {
    public const string UNITS = "units";
    public const string VEHICLE = "vehicle";

    private CanMain parent;
    private string filename;

    /// <summary>
    /// Sorted by key, so save writes the records in name order.
    /// </summary>
    public IDictionary<string, XmlClass.preference> preferences { get; private set; }

    public PreferencesFileAccess( CanMain parent, string filename )
    {
      this.parent = parent;
      this.filename = filename;
      this.preferences = new SortedDictionary<string, XmlClass.preference>();
    }
    public bool save()
    {
      bool result = false;
      // The values are copied into a List because XmlSerializer cannot serialize an IDictionary.
      // The file therefore holds a list, and load reads it back as one.
      List<XmlClass.preference> lItens = new List<XmlClass.preference>( preferences.Values );
      XmlSerializer xms = new XmlSerializer( lItens.GetType() );

      xms.UnknownNode += new XmlNodeEventHandler( xms_UnknownNode );
      xms.UnknownAttribute += new XmlAttributeEventHandler( xms_UnknownAttribute );
      xms.UnknownElement += new XmlElementEventHandler( xms_UnknownElement );
      xms.UnreferencedObject += new UnreferencedObjectEventHandler( xms_UnreferencedObject );

      TextWriter stw = null;
      try
      {
        stw = new StreamWriter( CanMain.DATA_FILE_DIR + filename );
        xms.Serialize( stw, lItens );
        // true is returned only when serialization finishes without throwing. Any failure shows a
        // message box and leaves result false.
        result = true;
      }
      catch ( Exception e )
      {
        MessageBox.Show( e.Message, "Save failed" );
      }
      finally
      {
        // stw is still null if the StreamWriter constructor threw, so Close is skipped then.
        if ( stw != null )
        {
          stw.Close();
        }
      }
      return result;

    }
    public void load()
    {
      parent.appendText( "Loading Preferences.\r\n" );
      List<XmlClass.preference> oItens = new List<XmlClass.preference>();
      XmlSerializer xms = new XmlSerializer( oItens.GetType() );

      xms.UnknownNode += new XmlNodeEventHandler( xms_UnknownNode );
      xms.UnknownAttribute += new XmlAttributeEventHandler( xms_UnknownAttribute );
      xms.UnknownElement += new XmlElementEventHandler( xms_UnknownElement );
      xms.UnreferencedObject += new UnreferencedObjectEventHandler( xms_UnreferencedObject );

      StreamReader sr = null;
      try
      {
        sr = new StreamReader( CanMain.DATA_FILE_DIR + filename );
        parent.appendText( "sr=" + sr + "\r\n" );
        // If opening or reading throws, oItens keeps the empty list it was created with.
        oItens = (List<XmlClass.preference>)xms.Deserialize( sr );
      }
      catch ( Exception e )
      {
        MessageBox.Show( e.Message, "Load failed" );
      }
      finally
      {
        if ( sr != null )
        {
          sr.Close();
        }
      }
      // Clear runs even after a failed read, so a missing or unreadable file leaves preferences
      // empty rather than holding old entries.
      preferences.Clear();
      foreach ( XmlClass.preference p in oItens )
      {
        // Add throws on a repeated key, so the file must not hold two records with the same name.
        preferences.Add( p.name, p );
      }
      parent.appendText( oItens.Count + " Preferences Loaded from XML file.\r\n" );
    }

    /// <summary>
    /// This handler and the three below only log what the serializer reports. Unknown XML is
    /// skipped, and deserialization carries on.
    /// </summary>
    protected void xms_UnknownNode( object sender, XmlNodeEventArgs e )
    {
      parent.appendText( "Unknown Node:" + e.Name + "\t" + e.Text + "\r\n" );
    }
    //
    // Summary:
    //     Occurs when the System.Xml.Serialization.XmlSerializer encounters an XML attribute
    //     of unknown type during deserialization.

    protected void xms_UnknownAttribute( object sender, XmlAttributeEventArgs e )
    {
      XmlAttribute attr = e.Attr;
      parent.appendText( "Unknown Attribute:" + attr.Name + "\t" + attr.Value + "\r\n" );
    }
    protected void xms_UnknownElement( object sender, XmlElementEventArgs e )
    {
      XmlElement elem = e.Element;
      parent.appendText( "Unknown Element:" + elem.Name + "\t" + elem.InnerText + "\r\n" );
    }
    protected void xms_UnreferencedObject( object sender, UnreferencedObjectEventArgs e )
    {
      parent.appendText( "Unreferenced object:" + e.UnreferencedId + "\r\n" );
    }
  }
}
