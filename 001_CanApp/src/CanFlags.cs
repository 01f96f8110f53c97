namespace CanApp
{
    /// <summary>
    /// A J2534 connect or message flag: its bit value, its name and whether it is checked by default.
    /// </summary>
    public class CanFlags
    {
        public uint value { get; private set; }
        public string name { get; private set; }
        public bool defaultChecked { get; private set; }

        public CanFlags(uint value, string name, bool defaultChecked)
        {
            this.value = value;
            this.name = name;
            this.defaultChecked = defaultChecked;
        }
    }
}
