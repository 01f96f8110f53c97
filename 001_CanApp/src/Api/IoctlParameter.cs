/*
 * Describes a fixed set of settable parameters. Each one pairs a numeric parameter id with a
 * display name, a type code for the value's width or kind, lower and upper value bounds and, for
 * some, a list of protocol ids it applies to. The ids and type codes are public integer constants.
 * The descriptors can only be built through the private constructors, so the static table at the
 * end holds every instance that exists. Entries built without a protocol list carry null, not an
 * empty array.
 */
namespace CanApp.Api {
  public class IoctlParameter {
    /// <summary>
    /// Parameter ids, used as plain integers, so each must stay distinct. The numbering skips 2 and
    /// 25, and the table below does not follow numeric order: T3_MAX (36) sits among
    /// T1_MAX..T5_MAX.
    /// </summary>
    public const int DATA_RATE = 1;
    public const int LOOPBACK = 3;
    public const int NODE_ADDRESS = 4;
    public const int NETWORK_LINE = 5;
    public const int P1_MIN = 6;
    public const int P1_MAX = 7;
    public const int P2_MIN = 8;
    public const int P2_MAX = 9;
    public const int P3_MIN = 10;
    public const int P3_MAX = 11;
    public const int P4_MIN = 12;
    public const int P4_MAX = 13;
    public const int W1 = 14;
    public const int W2 = 15;
    public const int W3 = 16;
    public const int W4 = 17;
    public const int W5 = 18;
    public const int TIDLE = 19;
    public const int TINIL = 20;
    public const int TWUP = 21;
    public const int PARITY = 22;
    public const int BIT_SAMPLE_POINT = 23;
    public const int SYNC_JUMP_WIDTH = 24;
    public const int T1_MAX = 26;
    public const int T2_MAX = 27;
    public const int T4_MAX = 28;
    public const int T5_MAX = 29;
    public const int ISO15765_BS = 30;
    public const int ISO15765_STMIN = 31;
    public const int DATA_BITS = 32;
    public const int FIVE_BAUD_MOD = 33;
    public const int BS_TX = 34;
    public const int STMIN_TX = 35;
    public const int T3_MAX = 36;
    public const int ISO15765_WFT_MAX = 37;

    /// <summary>
    /// Type codes saying how wide a value is or how it is read. The table pairs each with a range,
    /// but the range can be narrower than the width: DATA_BITS is 8-bit with range 0..1, and
    /// FIVE_BAUD_MOD is 16-bit with range 0..255.
    /// </summary>
    public const int TYPE_BINARY = 1;
    public const int TYPE_8BIT = 2;
    public const int TYPE_16BIT = 3;
    public const int TYPE_32BIT = 4;
    public const int TYPE_BUS = 5;
    public const int TYPE_PARITY = 6;

    public string name { get; private set; }
    public int parameter { get; private set; }
    public int type { get; private set; }
    /// <summary>
    /// Bounds as listed in the table, e.g. DATA_RATE runs from 5 to 1000000 and the 16-bit timing
    /// entries from 0 to 0xFFFF (65535).
    /// </summary>
    public int min { get; private set; }
    public int max { get; private set; }

    /**
     * These ones are bus specific
     */
    public int[] protocols { get; private set; } 

    /// <summary>
    /// Used for bus-specific rows. The array is stored by reference, so each row's inline array
    /// becomes that instance's own protocol list.
    /// </summary>
    private IoctlParameter(string name, int parameter, int type, int min, int max, int[] protocols) {
      this.name = name;
      this.parameter = parameter;
      this.type = type;
      this.min = min;
      this.max = max;
      this.protocols = protocols;
    }

    /// <summary>
    /// Used for rows that name no protocol; protocols stays null, so code reading it must check for
    /// null before iterating.
    /// </summary>
    private IoctlParameter(string name, int parameter, int type, int min, int max) {
      this.name = name;
      this.parameter = parameter;
      this.type = type;
      this.min = min;
      this.max = max;
      this.protocols = null;
    }

    /// <summary>
    /// Built once by the static initializer before the class is first used. Each row's id comes
    /// from a constant above and its name repeats that constant's name, so adding a parameter means
    /// adding a constant and a matching row.
    /// </summary>
    private static readonly IoctlParameter[] parameters = new IoctlParameter[] {
			new IoctlParameter("DATA_RATE", DATA_RATE, TYPE_32BIT, 5, 1000000),
      new IoctlParameter("LOOPBACK", LOOPBACK, TYPE_BINARY, 0, 1),
			new IoctlParameter("NODE_ADDRESS", NODE_ADDRESS, TYPE_8BIT, 0, 0xFF, new [] { 2 }),
      new IoctlParameter("NETWORK_LINE", NETWORK_LINE, TYPE_BUS, 0, 2, new [] { 2 }),
			new IoctlParameter("P1_MIN", P1_MIN, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P1_MAX", P1_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P2_MIN", P2_MIN, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P2_MAX", P2_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P3_MIN", P3_MIN, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P3_MAX", P3_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P4_MIN", P4_MIN, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("P4_MAX", P4_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("W1", W1, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("W2", W2, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("W3", W3, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("W4", W4, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("W5", W5, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("TIDLE", TIDLE, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("TINIL", TINIL, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("TWUP", TWUP, TYPE_16BIT, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("PARITY", PARITY, TYPE_PARITY, 0, 0xFFFF, new [] { 3, 4 }),
			new IoctlParameter("BIT_SAMPLE_POINT", BIT_SAMPLE_POINT, TYPE_8BIT, 0, 100),
			new IoctlParameter("SYNC_JUMP_WIDTH", SYNC_JUMP_WIDTH, TYPE_8BIT, 0, 100),
			new IoctlParameter("T1_MAX", T1_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 7, 8, 9, 10 }),
			new IoctlParameter("T2_MAX", T2_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 7, 8, 9, 10 }),
			new IoctlParameter("T3_MAX", T3_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 7, 8, 9, 10 }),
			new IoctlParameter("T4_MAX", T4_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 7, 8, 9, 10 }),
			new IoctlParameter("T5_MAX", T5_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 7, 8, 9, 10 }),
			new IoctlParameter("ISO15765_BS", ISO15765_BS, TYPE_8BIT, 0, 0xFF, new [] { 6 }),
			new IoctlParameter("ISO15765_STMIN", ISO15765_STMIN, TYPE_8BIT, 0, 0xFF, new [] { 6 }),
			new IoctlParameter("ISO15765_WFT_MAX", ISO15765_WFT_MAX, TYPE_16BIT, 0, 0xFFFF, new [] { 6 }),
			new IoctlParameter("STMIN_TX", STMIN_TX, TYPE_16BIT, 0, 0xFFFF, new [] { 6 }),
			new IoctlParameter("DATA_BITS", DATA_BITS, TYPE_8BIT, 0, 1, new [] { 3, 4 }),
			new IoctlParameter("FIVE_BAUD_MOD", FIVE_BAUD_MOD, TYPE_16BIT, 0, 255, new [] { 3, 4 }),
			new IoctlParameter("BS_TX", BS_TX, TYPE_16BIT, 0, 0xFFFF)
    };
  }
}
