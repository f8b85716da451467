// Stand-in for the aircraft's parameters: the PX4 parameters torsaFen reads and writes, in PX4's types (an integer
// travels bytewise in PARAM_VALUE.param_value), listed by name in alphabetical order as PX4 sends them.
using System;
using System.Collections.Generic;
using MAVLink;

namespace VehicleSim
{
    public class Params
    {
        readonly SortedDictionary<string, double> values = new SortedDictionary<string, double>(StringComparer.Ordinal);
        readonly Dictionary<string, MAV_PARAM_TYPE> types = new Dictionary<string, MAV_PARAM_TYPE>();

        public Params()
        {
            // Only these 23 parameters exist here, with fixed starting values, and a set is kept
            // only until the program ends; PX4 has many more and stores changes.
            Add(MAV_PARAM_TYPE.REAL32, "FW_AIRSPD_MIN", 15, "FW_AIRSPD_MAX", 28, "FW_AIRSPD_TRIM", 20, "RTL_RETURN_ALT", 120,
                "RTL_DESCEND_ALT", 60, "BAT_CAPACITY", 16000, "BAT_LOW_THR", 0.15, "BAT_CRIT_THR", 0.07, "BAT_EMERGEN_THR", 0.05,
                "COM_RC_LOSS_T", 0.5, "GF_MAX_HOR_DIST", 5000, "GF_MAX_VER_DIST", 500, "NAV_LOITER_RAD", 80);
            Add(MAV_PARAM_TYPE.INT32, "RTL_TYPE", 0, "BAT_N_CELLS", 8, "COM_LOW_BAT_ACT", 0, "NAV_RCL_ACT", 2, "NAV_DLL_ACT", 0,
                "COM_DL_LOSS_T", 10, "GF_ACTION", 1, "LND_FLIGHT_COUNT", 0, "LND_FLIGHT_T_HI", 0, "LND_FLIGHT_T_LO", 0);
        }

        void Add(MAV_PARAM_TYPE type, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                values[(string)namesAndValues[i]] = Convert.ToDouble(namesAndValues[i + 1]);
                types[(string)namesAndValues[i]] = type;
            }
        }

        public List<string> Names => new List<string>(values.Keys);
        public bool Has(string name) => values.ContainsKey(name);
        public MAV_PARAM_TYPE Type(string name) => types[name];

        public double this[string name]
        {
            get { return values[name]; }
            set { values[name] = value; }
        }

        public float Wire(string name)
        {
            return types[name] == MAV_PARAM_TYPE.REAL32 ? (float)values[name] : BitConverter.ToSingle(BitConverter.GetBytes((int)values[name]), 0);
        }

        public void SetWire(string name, float wire)
        {
            values[name] = types[name] == MAV_PARAM_TYPE.REAL32 ? wire : BitConverter.ToInt32(BitConverter.GetBytes(wire), 0);
        }
    }
}
