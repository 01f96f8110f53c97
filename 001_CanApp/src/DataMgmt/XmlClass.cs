/*
 * Plain classes with public fields, which XmlSerializer maps to XML elements of the same names
 * when the data files are read or written. List fields are created in their initializers, so a
 * newly built object has empty lists rather than null ones. Nested classes group the parts of a
 * larger record, and the same nested name can stand for different shapes: vehicle has its own
 * pidgroup, distinct from the top-level one.
 */
using System.Collections.Generic;

namespace CanApp.DataMgmt.XmlClass {
    /// <summary>
    /// The full PID group definition: each pidlist entry holds one PID with its plot settings and
    /// its sensordata entries.
    /// </summary>
    public class pidgroup {
        public string id;
        public string name;
        public string mode;
        public bool hasMap;
        public List<pidlist> pids = new List<pidlist>();

        public class pidlist {
            public string pid;
            public string name;
            public bool canPlot;
            public bool pidIsMap;
            public uint plotHeight;
            public List<sensordata> sensors = new List<sensordata>();

            /// <summary>
            /// One value within a PID's data, with its scaling, presentation range, colored zone
            /// limits, plot color and format.
            /// </summary>
            public class sensordata {
                public string name;
                public string unit;
                public uint offset;
                public uint count;
                public string startbit;
                public string endbit;
                public double scaleoffset;
                public double scalefactor;
                public double presentation_min;
                public double presentation_max;
                public double red_zone_min;
                public double red_zone_max;
                public double yellow_zone_min;
                public double yellow_zone_max;
                public double blue_zone_min;
                public double blue_zone_max;
                public string plotColor;
                public string sensorPresentation_format;
            }
        }
    }

    /// <summary>
    /// VehicleFileAccess.load sorts each vehicle's ecus and pidgroups after reading.
    /// </summary>
    public class vehicle {
        public string name;
        public List<pidgroup> pidgroups = new List<pidgroup>();
        public List<ecuData> ecus = new List<ecuData>();
        public List<addrlist> txaddrlist = new List<addrlist>();
        public List<addrlist> rxaddrlist = new List<addrlist>();

        /// <summary>
        /// A separate, smaller type than the top-level pidgroup: a vehicle stores only a group's
        /// id, name and mode, not its PIDs.
        /// </summary>
        public class pidgroup {
            public string id;
            public string name;
            public string mode;
        }

        public class ecuData {
            public string id;
            public string name;
        }

        /// <summary>
        /// The same type serves both the transmit and the receive address lists.
        /// </summary>
        public class addrlist {
            public string address;
            public bool broadcast;
        }
    }

    public class modeitem {
        public string mode;
        public string name;
        public bool secured;
        public int pidgroupid;
    }

    public class commspeed {
        public string name;
        public uint bps;
        public bool defaultval;
    }

    public class unititem {
        public string name;
    }

    public class preference {
        public string name;
        public string value;
    }

    /// <summary>
    /// ParametersFileAccess.load sorts these with Utils.parameterlist_sorter after reading.
    /// </summary>
    public class parameteritem {
        public uint id;
        public string name;
        public string description;
        public uint min;
        public uint max;
        public int[] protocols;
        public bool secured;
    }

    /// <summary>
    /// A named set of filteritem entries, each with a type, protocol, mask, pattern, flow and data
    /// size.
    /// </summary>
    public class filterset {
        public string name;
        public List<filteritem> filters = new List<filteritem>();

        public class filteritem {
            public int type;
            public int protocol;
            public uint mask;
            public uint pattern;
            public uint flow;
            public int datasize;
        }
    }
}

namespace CanApp.DataMgmt.XmlClass.Enums {
    /// <summary>
    /// Values are explicit and skip 0 and 2, so casting 2 to parameterIndex gives a value with no
    /// named member.
    /// </summary>
    public enum parameterIndex { id = 1, description = 3, min = 4, max = 5, protocols = 6 }
}
