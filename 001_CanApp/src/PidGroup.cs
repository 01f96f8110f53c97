/*
 * Builds a Windows Forms control that shows one titled group box with up to 32 checkboxes, one per
 * entry of a pidgroup.pidlist array, each placed at a fixed vertical slot from the positions
 * table. The constructor runs InitializeComponent to create the group box. It adds a bold title
 * label when the first entry is a map, then calls setCbData once per entry and keeps the boxes in
 * cbArr in entry order. After construction, callers use a row index to switch a box on or off with
 * enablePid and to read its state with isChecked. The class also holds static label tables of 32
 * strings each, and cbTxtGroups gathers eight of them in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CanApp.DataMgmt.XmlClass;

namespace CanApp
{
    /// <summary>
    /// One instance covers one group of up to 32 rows. The row index used by enablePid and
    /// isChecked is the position of the entry in the array given to the constructor, and it is also
    /// the index into cbArr and positions.
    /// </summary>
    public class PidGroup : UserControl
    {
        //y coordinates corresponding to positions of pids on the screen
        private static int[] positions = { 19, 35, 51, 67, 83, 105, 121, 137, 153, 169, 191, 207, 223, 239, 255, 277, 293, 309, 325, 341, 363, 379, 395, 411, 427, 449, 465, 481, 497, 513, 535, 551 };
        /// <summary>
        /// Static table of Pid objects written in blocks of 32, one block per range, each ending in
        /// its "PIDs supported" entry. Within the first block, index 0 is "Monitor status since
        /// DTCs cleared." and index 31 is "PIDs supported [21 - 40]", so an entry's place in its
        /// block matches the row of the same text in the cbTxt arrays below. Each entry takes a
        /// text, two numbers and a flag. The final block, past the E1 range, ends in "N/A".
        /// </summary>
        public static Pid[] pids = {   
            //Normal mode PIDs
            new Pid("Monitor status since DTCs cleared."                                                                                      , 0,     100,     false),
            new Pid("Freeze DTC"                                                                                                              , 0,     100,     false),
            new Pid("Fuel system status"                                                                                                      , 0,     100,     true),
            new Pid("Calculated engine load value %"                                                                                          , 0,     100,     true),
            new Pid("Engine coolant temperature (°C)"                                                                                         , -40,   215,     true),
            new Pid("Short term fuel % trim—Bank 1"                                                                                           , 0,     100,     true),
            new Pid("Long term fuel % trim—Bank 1"                                                                                            , 0,     100,     true),
            new Pid("Short term fuel % trim—Bank 2"                                                                                           , 0,     100,     true),
            new Pid("Long term fuel % trim—Bank 2"                                                                                            , 0,     100,     true),
            new Pid("Fuel pressure (kPa)"                                                                                                     , 0,     765,     true),
            new Pid("Intake manifold absolute pressure (kPa)"                                                                                 , 0,     255,     true),
            new Pid("Engine RPM"                                                                                                              , 0,     16384,   true),
            new Pid("Vehicle speed (km/h)"                                                                                                    , 0,     255,     true),
            new Pid("Timing advance (°)"                                                                                                      , -64,   64,      true),
            new Pid("Intake air temperature (°C)"                                                                                             , -40,   215,     true),
            new Pid("MAF air flow rate (g/sec)"                                                                                               , 0,     655.35,  true),
            new Pid("Throttle position %"                                                                                                     , 0,     100,     true),
            new Pid("Commanded secondary air status"                                                                                          , 0,     100,     false),
            new Pid("Oxygen sensors present"                                                                                                  , 0,     100,     false),
            new Pid("Bank 1, Sensor 1: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 1, Sensor 2: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 1, Sensor 3: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 1, Sensor 4: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 2, Sensor 1: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 2, Sensor 2: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 2, Sensor 3: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("Bank 2, Sensor 4: Oxygen sensor voltage, Short term fuel trim %"                                                         , -100,  100,     true),
            new Pid("OBD standards this vehicle conforms to"                                                                                  , 0,     100,     false),
            new Pid("Oxygen sensors present"                                                                                                  , 0,     100,     false),
            new Pid("Auxiliary input status"                                                                                                  , 0,     100,     false),
            new Pid("Run time since engine start (s)"                                                                                         , 0,     65536,   false),
            new Pid("PIDs supported [21 - 40]"                                                                                                , 0,     100,     false),

            new Pid("Distance traveled with malfunction indicator lamp (MIL) on (km)"                                                         , 0,     65536,   false),
            new Pid("Fuel Rail Pressure (relative to manifold vacuum) (kPa)"                                                                  , 0,     5177.265,true),
            new Pid("Fuel Rail Pressure (diesel, or gasoline direct inject) (kPa)"                                                            , 0,     655350,  true),
            new Pid("O2S1_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S2_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S3_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S4_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S5_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S6_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S7_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("O2S8_WR_lambda(1): Equivalence Ratio Voltage"                                                                            , 0,     8,       true),
            new Pid("Commanded EGR (%)"                                                                                                       , 0,     100,     true),
            new Pid("EGR Error (%)"                                                                                                           , -100,  100,     true),
            new Pid("Commanded evaporative purge (%)"                                                                                         , 0,     100,     true),
            new Pid("Fuel Level Input (%)"                                                                                                    , 0,     100,     true),
            new Pid("# of warm-ups since codes cleared"                                                                                       , 0,     255,     false),
            new Pid("Distance traveled since codes cleared (km)"                                                                              , 0,     65535,   false),
            new Pid("Evap. System Vapor Pressure (Pa)"                                                                                        , -8192,   8192,     true),
            new Pid("Barometric pressure (kPa)"                                                                                               , 0,     255,     true),
            new Pid("O2S1_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S2_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S3_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S4_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S5_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S6_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S7_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("O2S8_WR_lambda(1): Equivalence Ratio Current"                                                                            , -128,  128,     true),
            new Pid("Catalyst Temperature Bank 1, Sensor 1 (°C)"                                                                              , -40,   6513.6,  true),
            new Pid("Catalyst Temperature Bank 2, Sensor 1 (°C)"                                                                              , -40,   6513.6,  true),
            new Pid("Catalyst Temperature Bank 1, Sensor 2 (°C)"                                                                              , -40,   6513.6,  true),
            new Pid("Catalyst Temperature Bank 2, Sensor 2 (°C)"                                                                              , -40,   6513.6,  true),
            new Pid("PIDs supported [41 - 60]"                                                                                                , 0,     100,     false),

            new Pid("Monitor status this drive cycle"                                                                                         , 0,     100,     false),
            new Pid("Control module voltage"                                                                                                  , 0,     65.535,  true),
            new Pid("Absolute load value (%)"                                                                                                 , 0,     25700,   true),
            new Pid("Fuel/Air Commanded Equivalence Ratio"                                                                                        , 0,     2,       true),
            new Pid("Relative throttle position (%)"                                                                                          , 0,     100,     true),
            new Pid("Ambient air temperature (°C)"                                                                                            , -40,   215,     true),
            new Pid("Absolute throttle position B (%)"                                                                                        , 0,     100,     true),
            new Pid("Absolute throttle position C (%)"                                                                                        , 0,     100,     true),
            new Pid("Accelerator pedal position D (%)"                                                                                        , 0,     100,     true),
            new Pid("Accelerator pedal position E (%)"                                                                                        , 0,     100,     true),
            new Pid("Accelerator pedal position F (%)"                                                                                        , 0,     100,     true),
            new Pid("Commanded throttle actuator (%)"                                                                                         , 0,     100,     true),
            new Pid("Time run with MIL on (minutes)"                                                                                          , 0,     65536,   false),
            new Pid("Time since trouble codes cleared (minutes)"                                                                              , 0,     65536,   false),
            new Pid("Maximum value for equivalence ratio, oxygen sensor voltage, oxygen sensor current, and intake manifold absolute pressure" , 0,     2550,    false),
            new Pid("Maximum value for air flow rate from mass air flow sensor (g/s)"                                                         , 0,     2550,    false),
            new Pid("Fuel Type"                                                                                                               , 0,     100,     false),
            new Pid("Ethanol fuel (%)"                                                                                                        , 0,     100,     true),
            new Pid("Absolute Evap system Vapor Pressure (kPa)"                                                                               , 0,     327.68,  true),
            new Pid("Evap system vapor pressure (Pa)"                                                                                         , 0,     32768,   true),
            new Pid("Short term secondary oxygen sensor trim bank 1 and bank 3"                                                               , -100,  100,     true),
            new Pid("Long term secondary oxygen sensor trim bank 1 and bank 3"                                                                , -100,  100,     true),
            new Pid("Short term secondary oxygen sensor trim bank 2 and bank 4"                                                               , -100,  100,     true),
            new Pid("Long term secondary oxygen sensor trim bank 2 and bank 4"                                                                , -100,  100,     true),
            new Pid("Fuel rail pressure (absolute) (kPa)"                                                                                     , 0,     655350,  true),
            new Pid("Relative accelerator pedal position (%)"                                                                                 , 0,     100,     true),
            new Pid("Hybrid battery pack remaining life (%)"                                                                                  , 0,     100,     false),
            new Pid("Engine oil temperature (°C)"                                                                                             , -40,   215,     true),
            new Pid("Fuel injection timing (°)"                                                                                               , -210,  302,     true),
            new Pid("Engine fuel rate (l/h)"                                                                                                  , 0,     100,     true),
            new Pid("Emission requirements to which vehicle is designed"                                                                      , 0,     100,     false),
            new Pid("PIDs supported [61 - 80]"                                                                                                , 0,     100,     false),

            new Pid("Driver's demand engine - percent torque"                                                                                 , -125,  125,     true),
            new Pid("Actual engine - percent torque"                                                                                          , 0,     100,     true),
            new Pid("Engine reference torque"                                                                                                 , 0,     100,     true),
            new Pid("Engine percent torque data"                                                                                              , 0,     100,     false),
            new Pid("Auxiliary input / output supported"                                                                                      , 0,     100,     false),
            new Pid("Mass air flow sensor"                                                                                                    , 0,     2048,    true),
            new Pid("Engine coolant temperature"                                                                                              , -40,   215,     true),
            new Pid("Intake air temperature sensor"                                                                                           , -40,   215,     true),
            new Pid("Commanded EGR and EGR Error"                                                                                             , 0,     100,     true),
            new Pid("Commanded Diesel intake air flow control and relative intake air flow position"                                          , 0,     100,     true),
            new Pid("Exhaust gas recirculation temperature"                                                                                   , -40,   215,     true),
            new Pid("Commanded throttle actuator control and relative throttle position"                                                      , 0,     100,     true),
            new Pid("Fuel pressure control system"                                                                                            , 0,     655350,  true),
            new Pid("Injection pressure control system"                                                                                       , 0,     655350,  true),
            new Pid("Turbocharger compressor inlet pressure"                                                                                  , 0,     255,     true),
            new Pid("Boost pressure control"                                                                                                  , 0,     2048,    true),
            new Pid("Variable Geometry turbo (VGT) control"                                                                                   , 0,     100,     true),
            new Pid("Wastegate control"                                                                                                       , 0,     100,     true),
            new Pid("Exhaust pressure"                                                                                                        , 0,     655.36,  true),
            new Pid("Turbocharger RPM"                                                                                                        , 0,     655350,  true),
            new Pid("Turbocharger temperature #1"                                                                                             , -40,   6513.6,  true),
            new Pid("Turbocharger temperature #2"                                                                                             , -40,   6513.6,  true),
            new Pid("Charge air cooler temperature (CACT)"                                                                                    , -40,   215,     true),
            new Pid("Exhaust Gas temperature (EGT) Bank 1"                                                                                    , -40,   6513.6,  true),
            new Pid("Exhaust Gas temperature (EGT) Bank 2"                                                                                    , -40,   6513.6,  true),
            new Pid("Diesel particulate filter (DPF) #1"                                                                                      , 0x8000,  0x8000,  true),
            new Pid("Diesel particulate filter (DPF) #2"                                                                                      , 0x8000,  0x8000,  true),
            new Pid("Diesel Particulate filter (DPF) temperature"                                                                             , -40,   6513.6,  true),
            new Pid("NOx NTE control area status"                                                                                             , 0,     100,     false),
            new Pid("PM NTE control area status"                                                                                              , 0,     100,     false),
            new Pid("Engine run time"                                                                                                         , 0,     4294967295,false),
            new Pid("PIDs supported [81 - A0]"                                                                                                , 0,     100,     false),

            new Pid("Engine run time for Auxiliary Emission Control Device #1 - #5"                                                           , 0,     4294967295,false),
            new Pid("Engine run time for Auxiliary Emission Control Device #6 - #10"                                                          , 0,     4294967295,false),
            new Pid("NOx sensor"                                                                                                              , 0,     65535,   true),
            new Pid("Manifold surface temperature"                                                                                            , -40,   215,     true),
            new Pid("NOx Control System"                                                                                                      , 0,     327.675, true),
            new Pid("Particulate matter (PM) sensor"                                                                                          , 0,     819.1875,true),
            new Pid("Intake manifold absolute pressure"                                                                                       , 0,     2048,    true),
            new Pid("SCR inducement system actual state"                                                                                      , 0,     65536,   false),
            new Pid("Engine run time for Auxiliary Emission Control Device #11 - #15"                                                         , 0,     4294967295,false),
            new Pid("Engine run time for Auxiliary Emission Control Device #16 - #20"                                                         , 0,     4294967295,false),
            new Pid("Diesel Aftertreatment Status"                                                                                            , 0,     65536,   false),
            new Pid("O2 Sensor 1&2 (Wide Range)", 0,      100,    true),
            new Pid("Absolute Throttle Position G"                                                                                            , 0,     100,     true),
            new Pid("Engine Friction - Percent Torque"                                                                                        , -125, 130,   true),
            new Pid("Particulate Matter (PM) Sensor Output", -327.68, 327.68, true),
            new Pid("WWH-OBD Vehicle OBD System Information"                                                                                  , 0,     100,     false),
            new Pid("WWH-OBD ECU OBD System Information"                                                                                      , 0,     100,     false),
            new Pid("Fuel System Control Status (Compression Ignition)"                                                                      , 0,     100,     false),
            new Pid("WWH-OBD Vehicle OBD Counters"                                                                                            , 0,     65536,   false),
            new Pid("NOx control - driver inducement system status and counters"    , 0,     65536,   false),
            new Pid(" *Reserved* ", 0,     100,     false),
            new Pid(" *Reserved* ", 0,     100,   false),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid("Exhaust Gas Temperature (EGT) Bank 1", -40,   6513.6,  true),
            new Pid("Exhaust Gas Temperature (EGT) Bank 2"                                                                                    , -40,   6513.6,  true),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid("O2 Sensor 3&4 (Wide Range)", 0,      100,    true),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid(" *Reserved* ", 0,     100,    false),
            new Pid("PIDs supported [A1 - C0]"                                                                                                , 0,     100,     false),

            new Pid("", 0,     100,   false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("PIDs supported [C1 - E0]"  , 0,     100,   false),

            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("", 0,     100, false),
            new Pid("PIDs supported [E1 - FF]"  , 0,     100,   false),

            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("", 0, 100, false),
            new Pid("N/A", 0, 100, false),
        };
        /// <summary>
        /// Label texts for rows 0 to 31 of the first range. Row 0 is the first item and row 31 is
        /// the "PIDs supported [21 - 40]" entry, which leads on to the next array in cbTxtGroups.
        /// </summary>
        public static string[] cbTxt01 = { 
            "Monitor status since DTCs cleared.", 
            "Freeze DTC", 
            "Fuel system status", 
            "Calculated engine load value %", 
            "Engine coolant temperature (°C)", 
            "Short term fuel % trim—Bank 1", 
            "Long term fuel % trim—Bank 1", 
            "Short term fuel % trim—Bank 2", 
            "Long term fuel % trim—Bank 2", 
            "Fuel pressure (kPa)", 
            "Intake manifold absolute pressure (kPa)", 
            "Engine RPM", 
            "Vehicle speed (km/h)", 
            "Timing advance (°)", 
            "Intake air temperature (°C)", 
            "MAF air flow rate (g/sec)", 
            "Throttle position %", 
            "Commanded secondary air status", 
            "Oxygen sensors present", 
            "Bank 1, Sensor 1: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 1, Sensor 2: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 1, Sensor 3: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 1, Sensor 4: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 2, Sensor 1: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 2, Sensor 2: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 2, Sensor 3: Oxygen sensor voltage, Short term fuel trim %", 
            "Bank 2, Sensor 4: Oxygen sensor voltage, Short term fuel trim %", 
            "OBD standards this vehicle conforms to", 
            "Oxygen sensors present", 
            "Auxiliary input status", 
            "Run time since engine start (s)", 
            "PIDs supported [21 - 40]" };
        /// <summary>
        /// Labels for the 21 range, read as row plus hex 21. For example, row 11 is "Commanded EGR
        /// (%)": 0x21 + 11 = 0x2C. Row 31 is "PIDs supported [41 - 60]", the link to cbTxt41.
        /// </summary>
        public static string[] cbTxt21 = {
            "Distance traveled with malfunction indicator lamp (MIL) on (km)", 
            "Fuel Rail Pressure (relative to manifold vacuum) (kPa)", 
            "Fuel Rail Pressure (diesel, or gasoline direct inject) (kPa)", 
            "O2S1_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S2_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S3_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S4_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S5_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S6_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S7_WR_lambda(1): Equivalence Ratio Voltage", 
            "O2S8_WR_lambda(1): Equivalence Ratio Voltage", 
            "Commanded EGR (%)", 
            "EGR Error (%)", 
            "Commanded evaporative purge (%)", 
            "Fuel Level Input (%)", 
            "# of warm-ups since codes cleared", 
            "Distance traveled since codes cleared (km)", 
            "Evap. System Vapor Pressure (Pa)", 
            "Barometric pressure (kPa)", 
            "O2S1_WR_lambda(1): Equivalence Ratio Current", 
            "O2S2_WR_lambda(1): Equivalence Ratio Current", 
            "O2S3_WR_lambda(1): Equivalence Ratio Current", 
            "O2S4_WR_lambda(1): Equivalence Ratio Current", 
            "O2S5_WR_lambda(1): Equivalence Ratio Current", 
            "O2S6_WR_lambda(1): Equivalence Ratio Current", 
            "O2S7_WR_lambda(1): Equivalence Ratio Current", 
            "O2S8_WR_lambda(1): Equivalence Ratio Current", 
            "Catalyst Temperature Bank 1, Sensor 1 (°C)", 
            "Catalyst Temperature Bank 2, Sensor 1 (°C)", 
            "Catalyst Temperature Bank 1, Sensor 2 (°C)", 
            "Catalyst Temperature Bank 2, Sensor 2 (°C)", 
            "PIDs supported [41 - 60]" };
        /// <summary>
        /// Labels for the 41 range, again indexed from 0 to 31. Row 3 here reads "Command
        /// equivalence ratio", while the matching Pid entry in pids uses a different wording for
        /// the same slot.
        /// </summary>
        public static string[] cbTxt41 = {
            "Monitor status this drive cycle", 
            "Control module voltage", 
            "Absolute load value (%)", 
            "Command equivalence ratio", 
            "Relative throttle position (%)", 
            "Ambient air temperature (°C)", 
            "Absolute throttle position B (%)", 
            "Absolute throttle position C (%)", 
            "Accelerator pedal position D (%)", 
            "Accelerator pedal position E (%)", 
            "Accelerator pedal position F (%)", 
            "Commanded throttle actuator (%)", 
            "Time run with MIL on (minutes)", 
            "Time since trouble codes cleared (minutes)", 
            "Maximum value for equivalence ratio, oxygen sensor voltage, oxygen sensor current, and intake manifold absolute pressure", 
            "Maximum value for air flow rate from mass air flow sensor (g/s)", 
            "Fuel Type", 
            "Ethanol fuel (%)", 
            "Absolute Evap system Vapor Pressure (kPa)", 
            "Evap system vapor pressure (Pa)", 
            "Short term secondary oxygen sensor trim bank 1 and bank 3", 
            "Long term secondary oxygen sensor trim bank 1 and bank 3", 
            "Short term secondary oxygen sensor trim bank 2 and bank 4", 
            "Long term secondary oxygen sensor trim bank 2 and bank 4", 
            "Fuel rail pressure (absolute) (kPa)", 
            "Relative accelerator pedal position (%)", 
            "Hybrid battery pack remaining life (%)", 
            "Engine oil temperature (°C)", 
            "Fuel injection timing (°)", 
            "Engine fuel rate (l/h)", 
            "Emission requirements to which vehicle is designed", 
            "PIDs supported [61 - 80]" };
        /// <summary>
        /// Labels for the 61 range. Rows 0 to 30 are named items, and row 31 points to the 81 to A0
        /// range.
        /// </summary>
        public static string[] cbTxt61 = {
            "Driver's demand engine - percent torque", 
            "Actual engine - percent torque", 
            "Engine reference torque",
            "Engine percent torque data",
            "Auxiliary input / output supported", 
            "Mass air flow sensor", 
            "Engine coolant temperature",
            "Intake air temperature sensor",
            "Commanded EGR and EGR Error", 
            "Commanded Diesel intake air flow control and relative intake air flow position", 
            "Exhaust gas recirculation temperature",
            "Commanded throttle actuator control and relative throttle position", 
            "Fuel pressure control system", 
            "Injection pressure control system", 
            "Turbocharger compressor inlet pressure", 
            "Boost pressure control", 
            "Variable Geometry turbo (VGT) control", 
            "Wastegate control", 
            "Exhaust pressure", 
            "Turbocharger RPM", 
            "Turbocharger temperature #1",
            "Turbocharger temperature #2",
            "Charge air cooler temperature (CACT)", 
            "Exhaust Gas temperature (EGT) Bank 1", 
            "Exhaust Gas temperature (EGT) Bank 2", 
            "Diesel particulate filter (DPF) #1",
            "Diesel particulate filter (DPF) #2", 
            "Diesel Particulate filter (DPF) temperature", 
            "NOx NTE control area status", 
            "PM NTE control area status", 
            "Engine run time",
            "PIDs supported [81 - A0]" };
        /// <summary>
        /// Labels for the 81 range. Several rows are the literal text " *Reserved* ", with a
        /// leading and a trailing space, and two rows share the text "O2 Sensor (Wide Range)". A
        /// lookup by text would therefore not give a single row; the row index is what tells them
        /// apart.
        /// </summary>
        public static string[] cbTxt81 = { 
            "Engine run time for Auxiliary Emission Control Device #1 - #5",
            "Engine run time for Auxiliary Emission Control Device #6 - #10", 
            "NOx sensor",
            "Manifold surface temperature",
            "NOx Control System", 
            "Particulate matter (PM) sensor", 
            "Intake manifold absolute pressure", 
            "SCR inducement system actual state",
            "Engine run time for Auxiliary Emission Control Device #11 - #15",
            "Engine run time for Auxiliary Emission Control Device #16 - #20",
            "Diesel Aftertreatment Status",
            "O2 Sensor (Wide Range)",
            "Absolute Throttle Position G",
            "Engine Friction - Percent Torque",
            "Particulate Matter (PM) Sensor Output",
            "WWH-OBD Vehicle OBD System Information",
            "WWH-OBD ECU OBD System Information",
            "Fuel System Control Status (Compression Ignition)",
            "WWH-OBD Vehicle OBD Counters",
            "NOx control - driver inducement system status and counters",
            " *Reserved* ",
            " *Reserved* ",
            " *Reserved* ",
            "Exhaust Gas Temperature (EGT) Bank 1",
            "Exhaust Gas Temperature (EGT) Bank 2",
            " *Reserved* ",
            " *Reserved* ",
            "O2 Sensor (Wide Range)",
            " *Reserved* ",
            " *Reserved* ",
            " *Reserved* ",
            "PIDs supported [A1 - C0]" };

        /// <summary>
        /// Labels for the A1 range. Only row 31 has text; rows 0 to 30 are empty strings.
        /// </summary>
        public static string[] cbTxtA1 = { 
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "PIDs supported [C1 - E0]" };

        /// <summary>
        /// Labels for the C1 range, laid out like cbTxtA1: 31 empty rows and a final "PIDs
        /// supported [E1 - FF]".
        /// </summary>
        public static string[] cbTxtC1 = { 
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "PIDs supported [E1 - FF]" };

        /// <summary>
        /// Last range table. It has 31 empty rows and ends in "N/A" instead of another "PIDs
        /// supported" link, because no further range follows it.
        /// </summary>
        public static string[] cbTxtE1 = { 
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "N/A"  };

        /// <summary>
        /// A separate list of 32 identifier names, from bootSoftwareIdentificationDataIdentifier to
        /// entityDataIdentifier. It is not part of cbTxtGroups, so a lookup through that array
        /// never reaches these names.
        /// </summary>
        public static string[] cbTxtF180 = {
            "bootSoftwareIdentificationDataIdentifier",
            "applicationSoftwareIdentificationDataIdentifier",
            "applicationDataIdentificationDataIdentifier",
            "bootSoftwareFingerprintDataIdentifier",
            "applicationSoftwareFingerprintDataIdentifier",
            "applicationDataFingerprintDataIdentifier",
            "activeDiagnosticSessionDataIdentifier",
            "vehicleManufacturerSparePartNumberDataIdentifier",
            "vehicleManufacturerECUSoftwareNumberDataIdentifier",
            "vehicleManufacturerECUSoftwareVersionNumberDataIdentifier",
            "systemSupplierIdentifierDataIdentifier",
            "ECUManufacturingDateDataIdentifier",
            "ECUSerialNumberDataIdentifier",
            "supportedFunctionalUnitsDataIdentifier",
            "vehicleManufacturerKitAssemblyPartNumberDataIdentifier",
            "ISOSAEReservedStandardized",
            "VINDataIdentifier",
            "vehicleManufacturerECUHardwareNumberDataIdentifier",
            "systemSupplierECUHardwareNumberDataIdentifier",
            "systemSupplierECUHardwareVersionNumberDataIdentifier",
            "systemSupplierECUSoftwareNumberDataIdentifier",
            "systemSupplierECUSoftwareVersionNumberDataIdentifier",
            "exhaustRegulationOrTypeApprovalNumberDataIdentifier",
            "systemNameOrEngineTypeDataIdentifier",
            "repairShopCodeOrTesterSerialNumberDataIdentifier",
            "programmingDateDataIdentifier",
            "calibrationRepairShopCodeOrCalibrationEquipmentSerialNumber",
            "calibrationDateDataIdentifier",
            "calibrationEquipmentSoftwareNumberDataIdentifier",
            "ECUInstallationDateDataIdentifier",
            "ODXFileDataIdentifier",
            "entityDataIdentifier" };

        /// <summary>
        /// Text table of 32 rows. Rows 0 to 7 hold four pairs, each a "MessageCount …" label
        /// followed by the item it counts (VIN, Calibration ID, Calibration Verification Number,
        /// In-use Performance Tracking). The remaining rows are empty up to a final "N/A".
        /// </summary>
        public static string[] viTxt00 = {       
            "MessageCount VIN",
            "VIN",
            "MessageCount Calibration ID",
            "Calibration ID",
            "MessageCount Calibration Verification Number",
            "Calibration Verification Number",
            "MessageCount In-use Performance Tracking",
            "In-use Performance Tracking",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "N/A" };

        /// <summary>
        /// Text table of 32 rows for test identifiers. Rows 0 to 9 name sensor thresholds and
        /// timings, marked constant or calculated. Rows 10 to 30 are empty, and row 31 is "TIDs
        /// supported [21 - 3F]", which follows the same last-row convention as the range tables.
        /// </summary>
        public static string[] tidTxt01 = { 
            "Rich to lean sensor threshold voltage (constant)", 
            "Lean to rich sensor threshold voltage (constant)", 
            "Low sensor voltage for switch time calculation (constant)", 
            "High sensor voltage for switch time calculation (constant)", 
            "Rich to lean sensor switch time (calculated)", 
            "Lean to rich sensor switch time (calculated)", 
            "Minimum sensor voltage for test cycle (calculated)", 
            "Maximum sensor voltage for test cycle (calculated)", 
            "Time between sensor transitions (calculated)", 
            "Sensor period (calculated)", 
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "TIDs supported [21 - 3F]" };

        /// <summary>
        /// The eight range tables in ascending order, so cbTxtGroups[g][r] is the label of row r in
        /// range g. For example, g = 1 and r = 11 give "Commanded EGR (%)". Because the arrays are
        /// referenced rather than copied, a change to an element of cbTxt21 is also seen through
        /// cbTxtGroups[1].
        /// </summary>
        public static string[][] cbTxtGroups = { cbTxt01, cbTxt21, cbTxt41, cbTxt61, cbTxt81, cbTxtA1, cbTxtC1, cbTxtE1 };

        /// <summary>
        /// Created in InitializeComponent, and the only child added directly to this control. Every
        /// checkbox and the optional title label go inside it, so it must exist before the
        /// constructor adds them.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Designer container checked in Dispose. Nothing in this class assigns it, so it stays
        /// null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Built by the constructor from the checkboxes in creation order, so cbArr[i] belongs to
        /// pids[i]. Its length is the smaller of 32 and the number of entries passed in. It is an
        /// empty array when pids is null or empty, and any index used with enablePid or isChecked
        /// then throws IndexOutOfRangeException.
        /// </summary>
        public PidCheckBox[] cbArr { get; private set; } //cb list (32 elements, one for every pid)

        /// <summary>
        /// Set once in the constructor and also passed to every setCbData call, where it decides
        /// whether each box starts disabled.
        /// </summary>
        public bool hasMap { get; private set; } //True if it has map inside (for OBD test results)
        /// <summary>
        /// Holds the pidgroup object passed to the constructor, as given.
        /// </summary>
        public pidgroup pidGroup { get; private set; }

        /// <summary>
        /// Needs the group title, the source group, the entries for up to 32 rows and the map flag.
        /// A null or empty pids array is allowed: it gives a titled, empty group box and an empty
        /// cbArr.
        /// </summary>
        public PidGroup(string name, pidgroup pidGroup, pidgroup.pidlist[] pids, bool hasMap)
        {
            // Both properties are set before any control is built. Reading them later therefore
            // always returns the constructor values, even if a step below throws.
            this.hasMap = hasMap;
            this.pidGroup = pidGroup;

            // Must run before any use of groupBox1, because it creates that field; without it,
            // setting the title would throw NullReferenceException.
            InitializeComponent();
            // Layout of the box and of this control is paused while up to 33 children are added,
            // then resumed once at the end, so the controls are not laid out again after every
            // single Add call.
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // The list gathers boxes in creation order, so its index matches the entry index. It
            // is turned into cbArr only after all of them are built.
            List<PidCheckBox> tmpCbList = new List<PidCheckBox>();

            // Replaces the placeholder "01 to 20" that InitializeComponent sets.
            groupBox1.Text = name;             
            // Both checks are needed. The null check guards the Length read, and the length check
            // guards pids[0] below, so an empty array skips the title and the loop alike.
            if ( pids != null && pids.Length > 0 )
            {                
                // Only the first entry is tested. If later entries are maps but the first is not,
                // no title is drawn, although their checkboxes still lose their text in setCbData.
                if (pids[0].pidIsMap)
                {    //safe to switch on first item, because each map request sends separate query (and only map requests can have map inside)
                     //That Label is a title for map, to distiquish where map starts and and where it ends:
                    System.Windows.Forms.Label tmpTitle = new System.Windows.Forms.Label();
                    // Builds a bold copy of the label's default font. The label keeps the new Font
                    // object through its Font property.
                    System.Drawing.Font newFont = new Font(tmpTitle.Font, FontStyle.Bold);
                    tmpTitle.Font = newFont; 
                    tmpTitle.ForeColor = System.Drawing.Color.DarkBlue;
                    tmpTitle.AutoSize = true;
                    // Placed at y 19, the same row as the first checkbox, but at x 22 instead of
                    // 6. Since setCbData clears the text of a map checkbox, the title text appears
                    // beside that box.
                    tmpTitle.Location = new System.Drawing.Point(22, positions[0]); //First position
                    // Every title label gets the same name, "label1", and it is added to this box
                    // only, so the name only needs to be distinct within the box.
                    tmpTitle.Name = "label1";
                    // AutoSize is set above, so this starting size of 35 by 13 is replaced once
                    // the label sizes itself to its text.
                    tmpTitle.Size = new System.Drawing.Size(35, 13);
                    tmpTitle.TabIndex = 0;
                    // The title shows the full name of the first entry. The first checkbox is
                    // still created below for that same entry, with its text cleared.
                    tmpTitle.Text = pids[0].name;
                    // Added before the checkboxes, so the label sits first in the box's control
                    // collection.
                    groupBox1.Controls.Add(tmpTitle);
                }

                // Stops at 32 even if more entries are passed, because positions has exactly 32
                // slots; positions[32] would throw. For example, 40 entries give 32 boxes and 10
                // entries give 10 boxes at slots 0 to 9.
                for (int i = 0; i < 32 && i < pids.Length ; i++ )
                {
                    // Row i gets entry i and the y value positions[i]. For instance, i = 5 gives y
                    // 105, the first row of the second block of five, after the 22-pixel gap that
                    // follows y 83.
                    PidCheckBox tmp = setCbData(i, pids[i], positions[i], hasMap);
                    // The list and the group box are filled in the same step, so cbArr and the
                    // visible boxes hold the same objects in the same order.
                    tmpCbList.Add(tmp);
                    groupBox1.Controls.Add(tmp);
                }
                
            }                  

            // Closes the pause started above for the group box. The explicit PerformLayout then
            // positions the new children at once.
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            // Ends the outer pause on this control; the false argument skips an extra layout pass
            // here, since the box has already been laid out.
            this.ResumeLayout(false);

            // Set last, after every box exists. An exception while building rows leaves the
            // property unset.
            this.cbArr = tmpCbList.ToArray();
        }

        /// <summary>
        /// Init one checkbox with data
        /// </summary>
        /// <param name="i">run no</param>
        /// <param name="pid">pid number</param>
        /// <param name="position">y coordinate</param>
        /// <param name="hasMap">If true, cb will be disabled</param>
        /// <returns>Initialized cb</returns>
        private static PidCheckBox setCbData(int i, pidgroup.pidlist pid, int position, bool hasMap)
        {
            // Builds one row without touching the group box; the caller adds the returned
            // checkbox. Steps that set Text run in a fixed order, and the later ones override the
            // earlier ones.
            PidCheckBox tmpCb = new PidCheckBox();
            tmpCb.AutoSize = true;            
            // When hasMap is true, every box in the group starts disabled, so isChecked returns
            // false for it until enablePid(i, true) turns it on.
            tmpCb.Enabled = !hasMap;
            // The x value 6 is fixed for all rows; only y changes, and it comes from the caller's
            // positions slot.
            tmpCb.Location = new System.Drawing.Point(6, position);
            // Names run checkBox0 to checkBox31 within one group. Two groups can reuse the same
            // names, since each box lives in its own group box.
            tmpCb.Name = "checkBox" + i;
            tmpCb.Size = new System.Drawing.Size(80, 17);
            tmpCb.TabIndex = 0;
            // Placeholder only; the name check below always replaces this text.
            tmpCb.Text = "checkBox" + i;
            tmpCb.UseVisualStyleBackColor = true;
            // The entry stays on the box, so code that holds a checkbox from cbArr can reach the
            // data of its row.
            tmpCb.pid = pid;                

            // The tooltip is created with the full name, so when the visible text is cut short
            // below, the whole text is still shown on hover.
            new CustomToolTip(tmpCb, pid.name);

            // The limit is strictly greater than 30. "Calculated engine load value %" has exactly
            // 30 characters and stays whole, while a name such as "Intake manifold absolute
            // pressure (kPa)" becomes "Intake manifold absolute press..." (30 characters plus
            // three dots). A null name would throw here.
            if (pid.name.Length > 30)
            {
                tmpCb.Text = pid.name.Substring(0, 30) + "...";
            }
            else 
            { 
                tmpCb.Text = pid.name; 
            }

            // Only the width is capped. The height is taken from the current MaximumSize and kept
            // as it is.
            Size newSize = tmpCb.MaximumSize;
            // 190 pixels of width plus the x offset of 6 ends at 196, which keeps an auto-sized
            // box inside the 205-pixel group box.
            newSize.Width = 190;
            tmpCb.MaximumSize = newSize;

            // An underlined label marks rows whose entry has canPlot set. It is the only visual
            // cue for that flag in this control.
            if (pid.canPlot)
            {
                // Builds an underlined copy of the current font, keeping its family and size.
                System.Drawing.Font newFont = new Font(tmpCb.Font, FontStyle.Underline);
                tmpCb.Font = newFont; 
            }

            // Checked after the name has been truncated so that it wins. A map row always ends
            // with empty text, whatever its name length, and only the tooltip still carries the
            // name.
            if (pid.pidIsMap)
            {
                // Leaves the box itself, so a map row still has a clickable square but no visible
                // caption.
                tmpCb.Text = "";
            }

            // The box is not yet in any container. The constructor adds it to groupBox1 and to the
            // list.
            return tmpCb;
        }
        
        /// <summary>
        /// Enable a pid to be checksed or not to send query for it during tests
        /// </summary>
        /// <param name="pidNo"></param>
        /// <param name="enable"></param>
        public void enablePid(int pidNo, bool enable)
        {
            // Unchecks before disabling so that the row does not keep a hidden tick. Later,
            // enablePid(i, true) brings it back unchecked instead of restoring the old choice.
            if (!enable)
            {
                // Setting Checked may raise the checkbox's change event, which runs before Enabled
                // is changed.
                cbArr[pidNo].Checked = false;
            }
            // pidNo is a row index into cbArr, from 0 to cbArr.Length - 1; any other value throws
            // IndexOutOfRangeException. Enabling a box does not check it; the user still has to
            // tick it.
            cbArr[pidNo].Enabled = enable;
        }
        /// <summary>
        /// Determines if the pid is checked
        /// </summary>
        /// <param name="pidNo"></param>
        /// <returns></returns>
        public bool isChecked(int pidNo)
        {
            // A row counts only when it is both enabled and ticked. For example, a box that is
            // ticked but disabled reports false. Every box of a hasMap group reports false until
            // it is enabled.
            return cbArr[pidNo].Enabled && cbArr[pidNo].Checked;
        }

        /// <summary>
        /// Disposes the designer container when called with disposing = true. The base call then
        /// releases the control, including the group box and all boxes added to it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check lets the method run when no container was ever created; since
            // components starts as null here, this branch is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths, from Dispose() and from a finalizer, so the base class always
            // gets to release its own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates groupBox1 and sizes this control. It is called once, from the constructor,
        /// before any child is added. The box is anchored to all four edges, so it grows and
        /// shrinks with the control. Its 575-pixel height leaves room for the last row: y 551 plus
        /// a box height of 17 gives 568. With AutoScaleMode.Font and base dimensions of 6 by 13,
        /// the fixed coordinates are scaled when the form font differs.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 575);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "01 to 20";
            // 
            // PidGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PidGroup";
            this.Size = new System.Drawing.Size(208, 580);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
