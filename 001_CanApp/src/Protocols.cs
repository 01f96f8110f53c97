/*
 * Pairs each J2534 ProtocolID number with its name. In the static table, ids 1 to 10 are listed in
 * order, so an entry's index is its id minus one; for example, ISO9141 is protocols[2].
 */
namespace CanApp
{
    /// <summary>
    /// The J2534 protocol ids.
    /// </summary>
    public class Protocols
    {
        public static Protocols[] protocols = {
            new Protocols(1, "J1850VPW"),
            new Protocols(2, "J1850PWM"),
            new Protocols(3, "ISO9141"),
            new Protocols(4, "ISO14230"),
            new Protocols(5, "CAN"),
            new Protocols(6, "ISO15765"),
            new Protocols(7, "SCI_A_ENGINE"),
            new Protocols(8, "SCI_A_TRANS"),
            new Protocols(9, "SCI_B_ENGINE"),
            new Protocols(10, "SCI_B_TRANS")};

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public int id { get; private set; }
        public string name { get; private set; }

        public Protocols(int id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
