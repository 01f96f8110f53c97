/*
 * Static helpers that the data-management code uses to sort, parse and name the items loaded
 * through XmlClass. The comparison methods match the Comparison<T> delegate shape, so they can be
 * passed to List<T>.Sort. They order items by a numeric key first and then by a string key, and
 * the numeric key is parsed either as a "0x" hex string by hexParse or through Convert.ToUInt32.
 * The other members turn text into numbers: getDouble for values in several cultures and
 * parseDtcCodeEx for a 16-bit DTC number. They also give lookup tables for unit names and
 * capability bit names, and delete grid rows for the editors. The class has no instance state, and
 * the only shared data are the static tables, which no method here changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CanApp.DataMgmt {
  /// <summary>
  /// Every member is static, so nothing needs an instance; callers use Utils.method directly.
  /// </summary>
  public class Utils {
    /// <summary>
    /// Sorts mode items by their hex mode value, then by name. hexParse throws for a mode that
    /// lacks the "0x" prefix, and that exception ends the whole sort instead of placing the item.
    /// For example, "0x09" sorts before "0x10" because 9 &lt; 16, even though the strings compare
    /// equal in their first character.
    /// </summary>
    public static int modegroups_sorter(XmlClass.modeitem gr1, XmlClass.modeitem gr2) {
      uint val1 = hexParse(gr1.mode);
      uint val2 = hexParse(gr2.mode);
      if (val1 < val2) return -1;
      if (val1 > val2) return 1;

      // The names are compared only when both are non-null; if either is null the items count as
      // equal, so their relative order after sorting is not fixed.
      int cmp = 0;
      if (gr1.name != null && gr2.name != null) {
        cmp = gr1.name.CompareTo(gr2.name);
      }
      return cmp;
    }

    /// <summary>
    /// Sorts pid groups by numeric id, then by name. An id that Convert.ToUInt32 rejects is
    /// swallowed by the empty catch and stays 0, so an id such as "0x10" sorts together with id 0,
    /// ahead of "1".
    /// </summary>
    public static int pidgroups_sorter(XmlClass.pidgroup gr1, XmlClass.pidgroup gr2) {
      uint val1 = 0;
      uint val2 = 0;
      try {
        val1 = Convert.ToUInt32(gr1.id);
      } catch {
        ;
      }
      try {
        val2 = Convert.ToUInt32(gr2.id);
      } catch {
        ;
      }
      if (val1 < val2) return -1;
      if (val1 > val2) return 1;

      int cmp = 0;
      if (gr1.name != null && gr2.name != null) {
        cmp = gr1.name.CompareTo(gr2.name);
      }
      return cmp;
    }

    /// <summary>
    /// Same ordering as the other pidgroups_sorter overload, but for the pidgroup type nested under
    /// vehicle; keep the two overloads in step when either changes.
    /// </summary>
    public static int pidgroups_sorter(XmlClass.vehicle.pidgroup gr1, XmlClass.vehicle.pidgroup gr2) {
      uint val1 = 0;
      uint val2 = 0;
      try {
        val1 = Convert.ToUInt32(gr1.id);
      } catch {
        ;
      }
      try {
        val2 = Convert.ToUInt32(gr2.id);
      } catch {
        ;
      }
      if (val1 < val2) return -1;
      if (val1 > val2) return 1;

      int cmp = 0;
      if (gr1.name != null && gr2.name != null) {
        cmp = gr1.name.CompareTo(gr2.name);
      }
      return cmp;
    }

    /// <summary>
    /// Orders communication speeds by ascending bps, so a list of 500000 and 250000 comes out as
    /// 250000, 500000. Equal rates compare as 0.
    /// </summary>
    public static int commspeed_sorter(XmlClass.commspeed gr1, XmlClass.commspeed gr2) {
      int sort = 0;
      if (gr1.bps < gr2.bps) sort = -1;
      if (gr1.bps > gr2.bps) sort = 1;
      return sort;
    }

    /// <summary>
    /// Alphabetical order by unit name using string.CompareTo, which is culture-sensitive; a null
    /// name makes the pair compare equal.
    /// </summary>
    public static int unitlist_sorter(XmlClass.unititem gr1, XmlClass.unititem gr2) {
      int sort = 0;
      if (gr1.name != null && gr2.name != null) {
        sort = gr1.name.CompareTo(gr2.name);
      }
      return sort;
    }

    /// <summary>
    /// Alphabetical order by vehicle name, with the same null rule as unitlist_sorter.
    /// </summary>
    public static int vehicle_sorter(XmlClass.vehicle gr1, XmlClass.vehicle gr2) {
      int sort = 0;
      if (gr1.name != null && gr2.name != null) {
        sort = gr1.name.CompareTo(gr2.name);
      }
      return sort;
    }

    /// <summary>
    /// Orders ECUs by id compared as strings, not as numbers, so "10" sorts before "9".
    /// </summary>
    public static int eculist_sorter(XmlClass.vehicle.ecuData gr1, XmlClass.vehicle.ecuData gr2) {
      int sort = 0;
      if (gr1.id != null && gr2.id != null) {
        sort = gr1.id.CompareTo(gr2.id);
      }
      return sort;
    }

    /// <summary>
    /// Puts broadcast entries ahead of the others, then orders by address string within each group.
    /// </summary>
    public static int addrlist_sorter(XmlClass.vehicle.addrlist gr1, XmlClass.vehicle.addrlist gr2) {
      int sort = 0;
      if (gr1.broadcast == true && gr2.broadcast == false) {
        sort = -1;
      }
      if (gr1.broadcast == false && gr2.broadcast == true) {
        sort = 1;
      }
      // The address is only consulted when the broadcast flags agree, so a broadcast entry stays
      // first whatever its address.
      if (sort == 0 && gr1.address != null && gr2.address != null) {
        sort = gr1.address.CompareTo(gr2.address);
      }
      return sort;
    }

    /// <summary>
    /// Orders parameters by ascending numeric id; there is no tie-break, so equal ids compare as 0.
    /// </summary>
    public static int parameterlist_sorter(XmlClass.parameteritem gr1, XmlClass.parameteritem gr2) {
      int sort = 0;
      if (gr1.id < gr2.id) sort = -1;
      if (gr1.id > gr2.id) sort = 1;
      return sort;
    }

    /// <summary>
    /// Orders pids by their hex value through hexParse, so "0x0C" comes before "0x0D" and "0x10".
    /// Equal values compare as 0, and List&lt;T&gt;.Sort is not stable, so items with equal pids
    /// can come out in any order.
    /// </summary>
    public static int pidlist_sorter(XmlClass.pidgroup.pidlist gr1, XmlClass.pidgroup.pidlist gr2) {
      uint val1 = hexParse(gr1.pid);
      uint val2 = hexParse(gr2.pid);
      if (val1 < val2) return -1;
      if (val1 > val2) return 1;

      return 0;
    }

    /// <summary>
    /// Orders the sensor values of one pid by byte offset, then by numeric start bit, then by unit,
    /// then by name. With offset 2 on both items, start bits "0" and "4" put the bit-0 value first.
    /// </summary>
    public static int sensordata_sorter(XmlClass.pidgroup.pidlist.sensordata gr1, XmlClass.pidgroup.pidlist.sensordata gr2) {
      if (gr1.offset < gr2.offset) return -1;
      if (gr1.offset > gr2.offset) return 1;
      // A start bit that Convert.ToUInt32 cannot convert falls back to 0, the same as start bit 0.
      uint val1 = 0;
      uint val2 = 0;
      try {
        val1 = Convert.ToUInt32(gr1.startbit);
      } catch {
        ;
      }
      try {
        val2 = Convert.ToUInt32(gr2.startbit);
      } catch {
        ;
      }
      if (val1 < val2) return -1;
      if (val1 > val2) return 1;
      // Name is compared when the units are equal or when either unit is null; otherwise the unit
      // order decides.
      int cmp = 0;
      if (gr1.unit != null && gr2.unit != null) {
        cmp = gr1.unit.CompareTo(gr2.unit);
      }
      if (cmp == 0 && gr1.name != null && gr2.name != null) {
        cmp = gr1.name.CompareTo(gr2.name);
      }
      return cmp;
    }


    // Mono deletes a grid row on the Delete key without raising UserDeletingRow: the editors' grids
    // leave deleting to this (AllowUserToDeleteRows false), which asks their own UserDeletingRow handler first.
    public static void deleteRows(DataGridView dgv, KeyEventArgs e, DataGridViewRowCancelEventHandler deleting) {
      // Does nothing unless Delete was pressed, no cell is being edited and there is a current
      // row. The edit check matters because Delete while editing belongs to the cell's text.
      if (e.KeyCode != Keys.Delete || dgv.IsCurrentCellInEditMode || dgv.CurrentRow == null) return;
      // SelectedRows is copied into a list first because removing rows while enumerating the live
      // collection would change it mid-loop.
      List<DataGridViewRow> rows = new List<DataGridViewRow>();
      foreach (DataGridViewRow row in dgv.SelectedRows) rows.Add(row);
      // With no whole rows selected, for example when only cells are selected, the current row is
      // the one deleted.
      if (rows.Count == 0) rows.Add(dgv.CurrentRow);
      foreach (DataGridViewRow row in rows) {
        DataGridViewRowCancelEventArgs args = new DataGridViewRowCancelEventArgs(row);
        // The new-row placeholder is skipped both for the handler call and for the removal, since
        // it is not a data row.
        if (!row.IsNewRow) deleting(dgv, args);
        // A handler that sets Cancel keeps its row, while the other rows in the batch are still
        // removed.
        if (!row.IsNewRow && !args.Cancel) dgv.Rows.Remove(row);
      }
      // Marked handled even when every row was cancelled, so the grid does not act on the key as
      // well.
      e.Handled = true;
    }

    /// <summary>
    /// Accepts only strings that begin with "0x" or "0X", after lowercasing. Anything from the
    /// first space onward is dropped, so "0x122AD rpm" becomes "122ad", which gives 74413.
    /// </summary>
    public static uint hexParse(string value) {
      uint retvalue = 0;

      value = value.ToLower();
      if (value.StartsWith("0x")) {
        //This format, i.e. "0x122AD"
        int pos = value.IndexOf(' ');
        // The check pos > 0 always holds when a space exists here, because the prefix takes
        // positions 0 and 1.
        if (pos > 0) {
          value = value.Substring(0, pos);
        }
        value = value.Substring(2);
        // Throws for an empty digit part ("0x" alone), for non-hex digits, and on overflow for
        // values above 0xFFFFFFFF. A null value throws earlier, at ToLower.
        retvalue = Convert.ToUInt32(value, 16);
      } else {
        // Decimal text such as "12" is rejected here rather than parsed, and callers see a plain
        // Exception.
        throw new Exception("Not Hex.");
      }
      return retvalue;
    }

    /// <summary>
    /// Converts with the current culture first, then en-US, then sv-SE, so a value written with a
    /// period or with a comma can both be read. A value that is already numeric converts on the
    /// first try. If all three attempts fail, the sv-SE exception reaches the caller.
    /// </summary>
    public static double getDouble(object val) {
      double retvalue;

      try {
        retvalue = Convert.ToDouble(val);
      } catch {
        try {
          retvalue = Convert.ToDouble(val, CultureInfo.CreateSpecificCulture("en-US"));
        } catch {
          retvalue = Convert.ToDouble(val, CultureInfo.CreateSpecificCulture("sv-SE"));
        }
      }
      return retvalue;
    }

    /// <summary>
    /// Flat pairs of unit symbol and description: even indexes hold the symbol and the following
    /// odd index holds its text. Index 0 is the empty unit, so symbol i lives at 2*i and its
    /// description at 2*i+1. Adding a unit means adding both strings together, or every later pair
    /// shifts.
    /// </summary>
    public static string[] unitsArray = {
      "",
      "When the mind goes empty.",
      "%", "Percent.",
      "°C", "Temperature in Celsius.",
      "°F", "Temperature in Fahrenheit.",
      "°", "Degrees (angle)",
      "V", "Volts.",
      "A", "Amperes.",
      "mA", "Milliamperes.",
      "Ω", "Ohm.",
      "rpm", "Revolutions per minute.",
      "km/h", "Speed in km/h.",
      "mph", "Speed in Miles Per Hour.",
      "km", "Distance in kilometers.",
      "miles", "Distance in miles.",
      "g/s", "Grams per second.",
      "gal/h", "Gallons/h consumption.",
      "l/h", "Liter/h consumption.",
      "mg/m³", "Milligrams per cubic meter.",
      "hr", "Hours.",
      "min", "Minutes.",
      "s", "Seconds.",
      "ms", "Milliseconds.",
      "MPa", "Pressure in MPa.",
      "kPa", "Pressure in kPa.",
      "Pa", "Pressure in Pa.",
      "psi", "Pressure in PSI.",
      "lambda", "Lambda value.",
      "LbFt", "Torque in LbFt.",
      "Nm", "Torque in Nm.",
      "gear", "Selected gearbox gear.",
      "steps", "When no other unit suits.",
      "bit", "When a single bit is used.",
      "bits", "When a few bits are used for a value.",
      "DTC", "Diagnostic Trouble Code, special interpretation.",
      "Bitmap", "Separate interpretation needed for presentation of data." };

    /// <summary>
    /// Names for each bit of 0x30 capability bytes, eight columns per byte. Each text starts with
    /// its bit number, and column 0 holds bit 7, down to bit 0 in column 7. Entries made of dashes
    /// have no name.
    /// </summary>
    private static string[,] capabilities = new string[0x30, 8]{
                {"7 Engine Load","6 Coolant Temperature","5 Air/Fuel Correction #1","4 Air/Fuel Learning #1","3 Air/Fuel Correction #2","2 Air/Fuel Learning #2","1 Manifold Absolute Pressure","0 Engine Speed"},
                {"7 Vehicle Speed","6 Ignition Timing","5 Intake Air Temperature","4 Mass Air Flow","3 Throttle Opening Angle","2 Front O2 Sensor #1","1 Rear O2 Sensor","0 Front O2 Sensor #2"},
                {"7 Battery Voltage","6 Air Flow Sensor Voltage","5 Throttle Sensor Voltage","4 Differential Pressure Sensor Voltage","3 Fuel Injection #1 Pulse Width","2 Fuel Injection #2 Pulse Width","1 Knock Correction","0 Atmospheric Pressure"},
                {"7 Manifold Relative Pressure","6 Pressure Differential Sensor","5 Fuel Tank Pressure","4 CO Adjustment","3 Learned Ignition Timing","2 Accelerator Opening Angle","1 Fuel Temperature","0 Front O2 Heater #1"},
                {"7 Rear O2 Heater Current","6 Front O2 Heater #2","5 Fuel Level","4 -------------------------","3 Primary Wastegate Duty Cycle","2 Secondary Wastegate Duty Cycle","1 CPC Valve Duty Ratio","0 Tumble Valve Position Sensor Right"},
                {"7 Tumble Valve Position Sensor Left","6 Idle Speed Control Valve Duty Ratio","5 Air/Fuel Lean Correction","4 Air/Fuel Heater Duty","3 Idle Speed Control Valve Step","2 Number of Ex. Gas Recirc Steps","1 Alternator Duty","0 Fuel Pump Duty"},
                {"7 VVT Advance Angle Right","6 VVT Advance Angle Left","5 OCV Duty Right","4 OCV Duty Left","3 OCV Current Right","2 OCV Current Left","1 Air/Fuel Sensor #1 Current","0 Air/Fuel Sensor #2 Current"},
                {"7 Air/Fuel Sensor #1 Resistance","6 Air/Fuel Sensor #2 Resistance","5 Air/Fuel Sensor #1","4 Air/Fuel Sensor #2","3 Air/Fuel Correction #3","2 Air/Fuel Learning #3","1 Rear O2 Heater Voltage","0 Air/Fuel Adjustment Voltage"},
                {"7 -------------------------","6 -------------------------","5 Gear Position","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 Air/Fuel Sensor #1 Heater Current","3 Air/Fuel Sensor #2 Heater Current","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 AT Vehicle ID","5 Test Mode Connector","4 Read Memory Connector","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 Neutral Position Switch","6 Idle Switch","5 -------------------------","4 Intercooler AutoWash Switch","3 Ignition Switch","2 Power Steering Switch","1 Air Conditioning Switch","0 -------------------------"},
                {"7 Handle Switchv","6 Starter Switch","5 Front O2 Rich Signal","4 Rear O2 Rich Signal","3 Front O2 #2 Rich Signal","2 Knock Signal 1","1 Knock Signal 2","0 Electrical Load Signal"},
                {"7 Crank Position Sensor","6 Cam Position Senso","5 Defogger Switch\u007f","4 Blower Switch","3 Interior Light Switch","2 Wiper Switch","1 Air-Con Lock Signal","0 Air-Con Mid Pressure Switch"},
                {"7 Air-Con Compressor Signal","6 Radiator Fan Relay #3","5 Radiator Fan Relay #1","4 Radiator Fan Relay #2","3 Fuel Pump Relay","2 Intercooler Auto-Wash Relay","1 CPC Solenoid Valve","0 Blow-By Leak Connector"},
                {"7 PCV Solenoid Valve","6 TGV Output","5 TGV Drive","4 Variable Intake Air Solenoid","3 Pressure Sources Change","2 Vent Solenoid Valve","1 P/S Solenoid Valve","0 Assist Air Solenoid Valve"},
                {"7 Tank Sensor Control Valve","6 Relief Valve Solenoid 1","5 Relief Valve Solenoid 2","4 TCS Relief Valve Solenoid","3 Ex. Gas Positive Pressure","2 Ex. Gas Negative Pressure","1 Intake Air Solenoid","0 Muffler Control"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 Retard Signal from AT","2 Fuel Cut Signal from AT","1 Ban of Torque Down","0 Request Torque Down VDC"},
                {"7 Torque Control Signal #1","6 Torque Control Signal #2","5 Torque Permission Signal","4 EAM signal","3 AT coop. lock up signal","2 AT coop. lean burn signal","1 AT coop. rich spike signal","0 AET Signal"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 Throttle Motor Duty","4 Throttle Motor Voltage","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 Sub Throttle Sensor","6 Main Throttle Sensor","5 Sub Accelerator Sensor","4 Main Accelerator Sensor","3 Brake Booster Pressure","2 Fuel Pressure (High)","1 Exhaust Gas Temperature","0 -------------------------"},
                {"7 Cold Start Injector","6 SCV Step","5 Memorized Cruise Speed","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 Exhaust VVT Advance Angle Right","6 Exhaust VVT Advance Angle Left","5 Exhaust OCV Duty Right","4 Exhaust OCV Duty Left","3 Exhaust OCV Current Right","2 Exhaust OCV Current Left","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 ETC Motor Relay","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 Clutch Switch","6 Stop Light Switch","5 Set/Coast Switch","4 Resume/Accelerate Switch","3 Brake Switch","2 -------------------------","1 Accelerator Switch","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 -------------------------","6 -------------------------","5 -------------------------","4 -------------------------","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"},
                {"7 Roughness Monitor Cylinder #1","6 Roughness Monitor Cylinder #2","5 Roughness Monitor Cylinder #3","4 Roughness Monitor Cylinder #4","3 -------------------------","2 -------------------------","1 -------------------------","0 -------------------------"}
           };


    /// <summary>
    /// Looks up the name of one bit in one capability byte. Bit 7 maps to column 0, so capByte 1
    /// with bit 0 gives "0 Front O2 Sensor #2". A capByte at or beyond the row count returns " *
    /// Unknown * ". A negative capByte, or a bit outside 0 to 7, indexes out of range and throws.
    /// </summary>
    public static string getCapability(int capByte, int bit, int value) {
      string cap = " * Unknown * ";
      if (capByte < capabilities.GetLength(0)) {
        cap = capabilities[capByte, 7 - bit];
      }
      return cap;
    }

    /// <summary>
    /// The position of each letter is its 2-bit code in the top bits of a DTC number: P=0, C=1,
    /// B=2, U=3.
    /// </summary>
    private static char[] dtcChar1 = new char[4] { 'P', 'C', 'B', 'U' };


    /// <summary>
    /// Wrapper for UI callers: any parse error is shown in a message box and -1 is returned. Since
    /// valid results are 0 to 0xFFFF, callers test for -1 instead of catching.
    /// </summary>
    public static int parseDtcCode(string code) {
      int dtc = -1;
      try {
        dtc = parseDtcCodeEx(code);
      } catch (Exception ex) {
        MessageBox.Show(ex.Message);
      }
      return dtc;
    }


    /// <summary>
    /// Encodes a text code such as "P0420" into 16 bits. The letter takes bits 15 to 14, the second
    /// digit (0 to 3) bits 13 to 12, the third hex digit bits 11 to 8, and the last two hex digits
    /// bits 7 to 0. Invalid input throws with a message meant for the user.
    /// </summary>
    public static int parseDtcCodeEx(string code) {
      int dtc = -1;

      // Text from the first ':' and then from the first space is cut off, so "P0420: catalyst"
      // becomes "P0420". A separator at position 0 is not cut, and the length check then fails.
      int pos = code.IndexOf(':');
      if (pos > 0) {
        code = code.Substring(0, pos);
      }
      pos = code.IndexOf(' ');
      if (pos > 0) {
        code = code.Substring(0, pos);
      }

      // The letter match is case-sensitive, so "p0420" fails the first-character check even though
      // the hex digits that follow may be lowercase.
      if (code.Length == 5) {
        char[] carr = code.ToCharArray();
        int val1 = -1;
        for (int n = 0; n < dtcChar1.Length; n++) {
          if (dtcChar1[n] == carr[0]) {
            val1 = n;
            break;
          }
        }
        if (val1 >= 0) {
          try {
            int val2 = "0123".IndexOf(carr[1]);
            // Thrown inside the try, so this message appears after the generic hex-digit text in
            // the rewrapped exception.
            if (val2 < 0) throw new FormatException("the second character may only be '0-3'.");
            int val3 = Convert.ToUInt16(code.Substring(2, 1), 16);
            int val4 = Convert.ToUInt16(code.Substring(3), 16);
            // Combines the three top fields into the high byte. For "U0100", val1=3, val2=0 and
            // val3=1 give 0xC1, and with the low byte "00" the result is 0xC100, which is 49408.
            val3 = ((val3 & 0x0F) | ((val2 & 0x03) << 4) | ((val1 & 0x03) << 6));
            // For "P0420", the high byte is 0x04 and the low byte is 0x20, so the result is
            // 0x0420, which is 1056.
            dtc = (val3 << 8) | val4;
          } catch (Exception err) {
            throw new Exception("Probably invalid data, remaining characters after\nfirst character may only be '0-9' and 'A-F'.\n\n" + err.Message);
          }
        } else {
          throw new Exception("Invalid first character of code,\nmust be one of 'P', 'C', 'B' or 'U'");
        }
      } else {
        throw new Exception("Invalid code '" + code + "', must be 5 characters like: 'P0420'");
      }
      return dtc;
    }
  }
}
