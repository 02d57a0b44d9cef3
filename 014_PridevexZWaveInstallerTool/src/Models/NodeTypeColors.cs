/*
 * Exposes one Color per node type as a property whose getter and setter go straight to the shared
 * Properties.Settings.Default object, so the class keeps no state of its own. The DisplayName,
 * Description and Category attributes are what a PropertyGrid uses to label, describe and group
 * each entry, which lets the whole object be edited in such a grid. A setter changes only the
 * in-memory settings value. Save writes the values to the settings store, and Defaults replaces
 * them with the settings' defaults.
 */
using System.ComponentModel;
using System.Drawing;

namespace Pridevex.ZWave.InstallerTool.Models
{
    /// <summary>
    /// Creating several instances is harmless because every property reads and writes the same
    /// settings singleton, so a change made through one instance is seen through all others at
    /// once.
    /// </summary>
    public class NodeTypeColors
    {
        #region Public Properties.

        /// <summary>
        /// Every property here is in the "Common" category, so a grid that groups by category shows
        /// them as a single block; in a grid sorted alphabetically they appear by display name
        /// rather than in this declaration order.
        /// </summary>
        [DisplayName("AV Control Point")]
        [Description("AV Control Point.")]
        [Category("Common")]
        public Color AvControlPointNodeColor
        {
            // Nothing is cached: each read goes to the settings object, so a value changed there
            // by other code shows up on the next read.
            get
            {
                // The getter returns whatever the settings object holds now: the stored value, the
                // setting's default when nothing was stored, or a value assigned earlier in this
                // run but not yet saved.
                return Properties.Settings.Default.GenericTypeAvControlPoint_NodeColor;
            }
            set
            {
                // Assigning here does not write to disk; the new color exists only in memory until
                // Save is called.
                Properties.Settings.Default.GenericTypeAvControlPoint_NodeColor = value;
            }
        }

        [DisplayName("Entry Control")]
        [Description("Entry Control.")]
        [Category("Common")]
        public Color EntryControlNodeColor
        {
            get
            {
                // Each generic-type key follows the pattern GenericType<Name>_NodeColor. Adding a
                // node type means adding a matching Color setting to the settings class as well as
                // a property here, or this line will not compile.
                return Properties.Settings.Default.GenericTypeEntryControl_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeEntryControl_NodeColor = value;
            }
        }

        [DisplayName("Generic Controller")]
        [Description("Generic Controller.")]
        [Category("Common")]
        public Color GenericControllerNodeColor
        {
            get
            {
                // Generic Controller and Static Controller read separate keys, so the two
                // controller kinds can be given different colors.
                return Properties.Settings.Default.GenericTypeGenericController_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeGenericController_NodeColor = value;
            }
        }

        [DisplayName("Meter")]
        [Description("Meter.")]
        [Category("Common")]
        public Color MeterNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeMeter_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeMeter_NodeColor = value;
            }
        }

        [DisplayName("Meter Pulse")]
        [Description("Meter Pulse.")]
        [Category("Common")]
        public Color MeterPulseNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeMeterPulse_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeMeterPulse_NodeColor = value;
            }
        }

        [DisplayName("Non Interoperable")]
        [Description("Non Interoperable.")]
        [Category("Common")]
        public Color NonInteroperableNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeNonInteroperable_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeNonInteroperable_NodeColor = value;
            }
        }

        [DisplayName("Repeater Slave")]
        [Description("Repeater Slave.")]
        [Category("Common")]
        public Color RepeaterSlaveNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeRepeaterSlave_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeRepeaterSlave_NodeColor = value;
            }
        }

        [DisplayName("Semi Interoperable")]
        [Description("Semi Interoperable.")]
        [Category("Common")]
        public Color SemiInteroperableNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSemiInteroperable_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSemiInteroperable_NodeColor = value;
            }
        }

        [DisplayName("Sensor Alarm")]
        [Description("Sensor Alarm.")]
        [Category("Common")]
        public Color SensorAlarmNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSensorAlarm_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSensorAlarm_NodeColor = value;
            }
        }

        [DisplayName("Sensor Binary")]
        [Description("Sensor Binary.")]
        [Category("Common")]
        public Color SensorBinaryNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSensorBinary_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSensorBinary_NodeColor = value;
            }
        }

        [DisplayName("Sensor MultiLevel")]
        [Description("Sensor MultiLevel.")]
        [Category("Common")]
        public Color SensorMultilevelNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSensorMultilevel_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSensorMultilevel_NodeColor = value;
            }
        }

        [DisplayName("Static Controller")]
        [Description("Static Controller.")]
        [Category("Common")]
        public Color StaticControllerNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeStaticController_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeStaticController_NodeColor = value;
            }
        }

        [DisplayName("Switch Binary")]
        [Description("Switch Binary.")]
        [Category("Common")]
        public Color SwitchBinaryNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSwitchBinary_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSwitchBinary_NodeColor = value;
            }
        }

        [DisplayName("Switch MultiLevel")]
        [Description("Switch MultiLevel.")]
        [Category("Common")]
        public Color SwitchMultilevelNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSwitchMultilevel_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSwitchMultilevel_NodeColor = value;
            }
        }

        [DisplayName("Switch Remote")]
        [Description("Switch Remote.")]
        [Category("Common")]
        public Color SwitchRemoteNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSwitchRemote_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSwitchRemote_NodeColor = value;
            }
        }

        [DisplayName("Switch Toggle")]
        [Description("Switch Toggle.")]
        [Category("Common")]
        public Color SwitchToggleNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeSwitchToggle_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeSwitchToggle_NodeColor = value;
            }
        }

        [DisplayName("Thermostat")]
        [Description("Thermostat.")]
        [Category("Common")]
        public Color ThermostatNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeThermostat_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeThermostat_NodeColor = value;
            }
        }

        [DisplayName("Window Covering")]
        [Description("Window Covering.")]
        [Category("Common")]
        public Color WindowCoveringNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeWindowCovering_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeWindowCovering_NodeColor = value;
            }
        }

        /// <summary>
        /// The display text "Z/IP Gateway" differs from the key name ZipGateway; editing the
        /// DisplayName changes only what the grid shows, not which stored value is read or written.
        /// </summary>
        [DisplayName("Z/IP Gateway")]
        [Description("Z/IP Gateway.")]
        [Category("Common")]
        public Color ZipGatewayNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeZipGateway_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeZipGateway_NodeColor = value;
            }
        }

        /// <summary>
        /// The property name ZipNodeNodeColor repeats "Node" because the type itself is named Z/IP
        /// Node and every property here ends in NodeColor.
        /// </summary>
        [DisplayName("Z/IP Node")]
        [Description("Z/IP Node.")]
        [Category("Common")]
        public Color ZipNodeNodeColor
        {
            get
            {
                return Properties.Settings.Default.GenericTypeZipNode_NodeColor;
            }
            set
            {
                Properties.Settings.Default.GenericTypeZipNode_NodeColor = value;
            }
        }

        /// <summary>
        /// This entry does not follow the GenericType prefix; its key is Unknown_NodeColor, so code
        /// that looks keys up by that prefix would not find it.
        /// </summary>
        [DisplayName("Unknown")]
        [Description("Unknown.")]
        [Category("Common")]
        public Color UnknownNodeColor
        {
            get
            {
                // Like the other getters, this returns the setting's default when no value has
                // been stored.
                return Properties.Settings.Default.Unknown_NodeColor;
            }
            set
            {
                Properties.Settings.Default.Unknown_NodeColor = value;
            }
        }

        #endregion

        #region Public Methods.

        /// <summary>
        /// Save persists every setting in Properties.Settings.Default, not only the node colors, so
        /// any other setting changed in memory elsewhere is written at the same time.
        /// </summary>
        public void Save()
        {
            // The fully qualified name refers to the same settings object the properties use,
            // because Properties inside this namespace resolves to
            // Pridevex.ZWave.InstallerTool.Properties.
            Pridevex.ZWave.InstallerTool.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reset restores every setting in the settings class to its default, not only the colors.
        /// Because the properties read straight from the settings, each getter returns the default
        /// right after this call.
        /// </summary>
        public void Defaults()
        {
            Pridevex.ZWave.InstallerTool.Properties.Settings.Default.Reset();
        }

        #endregion
    }
}
