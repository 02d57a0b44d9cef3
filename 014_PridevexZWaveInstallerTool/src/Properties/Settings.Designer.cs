namespace Pridevex.ZWave.InstallerTool.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<!--DockPanel configuration file. Au" +
            "thor: Weifen Luo, all rights reserved.-->\r\n<!--!!! AUTOMATICALLY GENERATED FILE. " +
            "DO NOT MODIFY !!!-->\r\n<DockPanel FormatVersion=\"1.0\" DockLeftPortion=\"0.25\" Dock" +
            "RightPortion=\"0.25\" DockTopPortion=\"0.25\" DockBottomPortion=\"0.25\" ActiveDocument" +
            "Pane=\"0\" ActivePane=\"0\">\r\n  <Contents Count=\"4\">\r\n    <Content ID=\"0\" Persist" +
            "String=\"Pridevex.ZWave.InstallerTool.UI.NodeForm\" AutoHidePortion=\"0.25\" IsHidden=" +
            "\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"1\" PersistString=\"Pridevex.ZWave.Inst" +
            "allerTool.UI.ControllerForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"Fal" +
            "se\" />\r\n    <Content ID=\"2\" PersistString=\"Pridevex.ZWave.InstallerTool.UI.LogForm" +
            "\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=" +
            "\"3\" PersistString=\"Pridevex.ZWave.InstallerTool.UI.RoutingTableForm\" AutoHidePortion" +
            "=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n  </Contents>\r\n  <Panes Count=\"3\">" +
            "\r\n    <Pane ID=\"0\" DockState=\"Document\" ActiveContent=\"3\">\r\n      <Contents Co" +
            "unt=\"1\">\r\n        <Content ID=\"0\" RefID=\"3\" />\r\n      </Contents>\r\n    </Pane>\r" +
            "\n    <Pane ID=\"1\" DockState=\"DockLeft\" ActiveContent=\"0\">\r\n      <Contents Count" +
            "=\"2\">\r\n        <Content ID=\"0\" RefID=\"0\" />\r\n        <Content ID=\"1\" RefID=\"1\" />" +
            "\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"2\" DockState=\"DockBottom\" Activ" +
            "eContent=\"2\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"2\" />\r" +
            "\n      </Contents>\r\n    </Pane>\r\n  </Panes>\r\n  <DockWindows>\r\n    <DockWindow " +
            "ID=\"0\" DockState=\"Document\" ZOrderIndex=\"0\">\r\n      <NestedPanes Count=\"1\">\r\n  " +
            "      <Pane ID=\"0\" RefID=\"0\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />" +
            "\r\n      </NestedPanes>\r\n    </DockWindow>\r\n    <DockWindow ID=\"1\" DockState=\"Doc" +
            "kLeft\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" Ref" +
            "ID=\"1\" PrevPane=\"-1\" Alignment=\"Bottom\" Proportion=\"0.5\" />\r\n      </NestedPanes" +
            ">\r\n    </DockWindow>\r\n    <DockWindow ID=\"2\" DockState=\"DockRight\" ZOrderIndex=\"3\"" +
            ">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n    <DockWindow ID=\"3\" DockS" +
            "tate=\"DockTop\" ZOrderIndex=\"4\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindo" +
            "w>\r\n    <DockWindow ID=\"4\" DockState=\"DockBottom\" ZOrderIndex=\"1\">\r\n      <Neste" +
            "dPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"2\" PrevPane=\"-1\" Alignment=\"Right" +
            "\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </DockWindow>\r\n  </DockWindows>" +
            "\r\n  <FloatWindows Count=\"0\" />\r\n</DockPanel>")]
        public string DefaultLayout {
            get {
                return ((string)(this["DefaultLayout"]));
            }
            set {
                this["DefaultLayout"] = value;
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<!--DockPanel configuration file. Au" +
            "thor: Weifen Luo, all rights reserved.-->\r\n<!--!!! AUTOMATICALLY GENERATED FILE. " +
            "DO NOT MODIFY !!!-->\r\n<DockPanel FormatVersion=\"1.0\" DockLeftPortion=\"0.25\" Dock" +
            "RightPortion=\"0.25\" DockTopPortion=\"0.25\" DockBottomPortion=\"0.25\" ActiveDocument" +
            "Pane=\"0\" ActivePane=\"0\">\r\n  <Contents Count=\"4\">\r\n    <Content ID=\"0\" Persist" +
            "String=\"Pridevex.ZWave.InstallerTool.UI.NodeForm\" AutoHidePortion=\"0.25\" IsHidden=" +
            "\"False\" IsFloat=\"False\" />\r\n    <Content ID=\"1\" PersistString=\"Pridevex.ZWave.Inst" +
            "allerTool.UI.ControllerForm\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"Fal" +
            "se\" />\r\n    <Content ID=\"2\" PersistString=\"Pridevex.ZWave.InstallerTool.UI.LogForm" +
            "\" AutoHidePortion=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n    <Content ID=" +
            "\"3\" PersistString=\"Pridevex.ZWave.InstallerTool.UI.RoutingTableForm\" AutoHidePortion" +
            "=\"0.25\" IsHidden=\"False\" IsFloat=\"False\" />\r\n  </Contents>\r\n  <Panes Count=\"3\">" +
            "\r\n    <Pane ID=\"0\" DockState=\"Document\" ActiveContent=\"3\">\r\n      <Contents Co" +
            "unt=\"1\">\r\n        <Content ID=\"0\" RefID=\"3\" />\r\n      </Contents>\r\n    </Pane>\r" +
            "\n    <Pane ID=\"1\" DockState=\"DockLeft\" ActiveContent=\"0\">\r\n      <Contents Count" +
            "=\"2\">\r\n        <Content ID=\"0\" RefID=\"0\" />\r\n        <Content ID=\"1\" RefID=\"1\" />" +
            "\r\n      </Contents>\r\n    </Pane>\r\n    <Pane ID=\"2\" DockState=\"DockBottom\" Activ" +
            "eContent=\"2\">\r\n      <Contents Count=\"1\">\r\n        <Content ID=\"0\" RefID=\"2\" />\r" +
            "\n      </Contents>\r\n    </Pane>\r\n  </Panes>\r\n  <DockWindows>\r\n    <DockWindow " +
            "ID=\"0\" DockState=\"Document\" ZOrderIndex=\"0\">\r\n      <NestedPanes Count=\"1\">\r\n  " +
            "      <Pane ID=\"0\" RefID=\"0\" PrevPane=\"-1\" Alignment=\"Right\" Proportion=\"0.5\" />" +
            "\r\n      </NestedPanes>\r\n    </DockWindow>\r\n    <DockWindow ID=\"1\" DockState=\"Doc" +
            "kLeft\" ZOrderIndex=\"2\">\r\n      <NestedPanes Count=\"1\">\r\n        <Pane ID=\"0\" Ref" +
            "ID=\"1\" PrevPane=\"-1\" Alignment=\"Bottom\" Proportion=\"0.5\" />\r\n      </NestedPanes" +
            ">\r\n    </DockWindow>\r\n    <DockWindow ID=\"2\" DockState=\"DockRight\" ZOrderIndex=\"3\"" +
            ">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindow>\r\n    <DockWindow ID=\"3\" DockS" +
            "tate=\"DockTop\" ZOrderIndex=\"4\">\r\n      <NestedPanes Count=\"0\" />\r\n    </DockWindo" +
            "w>\r\n    <DockWindow ID=\"4\" DockState=\"DockBottom\" ZOrderIndex=\"1\">\r\n      <Neste" +
            "dPanes Count=\"1\">\r\n        <Pane ID=\"0\" RefID=\"2\" PrevPane=\"-1\" Alignment=\"Right" +
            "\" Proportion=\"0.5\" />\r\n      </NestedPanes>\r\n    </DockWindow>\r\n  </DockWindows>" +
            "\r\n  <FloatWindows Count=\"0\" />\r\n</DockPanel>")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string UserLayout {
            get {
                return ((string)(this["UserLayout"]));
            }
            set {
                this["UserLayout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM6")]
        public string LastUsedDevice {
            get {
                return ((string)(this["LastUsedDevice"]));
            }
            set {
                this["LastUsedDevice"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public int FormWidth {
            get {
                return ((int)(this["FormWidth"]));
            }
            set {
                this["FormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public int FormHeight {
            get {
                return ((int)(this["FormHeight"]));
            }
            set {
                this["FormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState FormState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["FormState"]));
            }
            set {
                this["FormState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeAvControlPoint_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeAvControlPoint_NodeColor"]));
            }
            set {
                this["GenericTypeAvControlPoint_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("170, 170, 170")]
        public global::System.Drawing.Color GenericTypeEntryControl_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeEntryControl_NodeColor"]));
            }
            set {
                this["GenericTypeEntryControl_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 255, 153")]
        public global::System.Drawing.Color GenericTypeGenericController_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeGenericController_NodeColor"]));
            }
            set {
                this["GenericTypeGenericController_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("230, 230, 28")]
        public global::System.Drawing.Color GenericTypeMeter_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeMeter_NodeColor"]));
            }
            set {
                this["GenericTypeMeter_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeMeterPulse_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeMeterPulse_NodeColor"]));
            }
            set {
                this["GenericTypeMeterPulse_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeNonInteroperable_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeNonInteroperable_NodeColor"]));
            }
            set {
                this["GenericTypeNonInteroperable_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeRepeaterSlave_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeRepeaterSlave_NodeColor"]));
            }
            set {
                this["GenericTypeRepeaterSlave_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSemiInteroperable_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSemiInteroperable_NodeColor"]));
            }
            set {
                this["GenericTypeSemiInteroperable_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSensorAlarm_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorAlarm_NodeColor"]));
            }
            set {
                this["GenericTypeSensorAlarm_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 170, 0")]
        public global::System.Drawing.Color GenericTypeSensorBinary_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorBinary_NodeColor"]));
            }
            set {
                this["GenericTypeSensorBinary_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("17, 17, 17")]
        public global::System.Drawing.Color GenericTypeSensorMultilevel_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSensorMultilevel_NodeColor"]));
            }
            set {
                this["GenericTypeSensorMultilevel_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("153, 153, 255")]
        public global::System.Drawing.Color GenericTypeStaticController_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeStaticController_NodeColor"]));
            }
            set {
                this["GenericTypeStaticController_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("102, 0, 0")]
        public global::System.Drawing.Color GenericTypeSwitchBinary_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchBinary_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchBinary_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color GenericTypeSwitchMultilevel_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchMultilevel_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchMultilevel_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSwitchRemote_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchRemote_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchRemote_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeSwitchToggle_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeSwitchToggle_NodeColor"]));
            }
            set {
                this["GenericTypeSwitchToggle_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeThermostat_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeThermostat_NodeColor"]));
            }
            set {
                this["GenericTypeThermostat_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeWindowCovering_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeWindowCovering_NodeColor"]));
            }
            set {
                this["GenericTypeWindowCovering_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeZipGateway_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeZipGateway_NodeColor"]));
            }
            set {
                this["GenericTypeZipGateway_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color GenericTypeZipNode_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["GenericTypeZipNode_NodeColor"]));
            }
            set {
                this["GenericTypeZipNode_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("153, 0, 255")]
        public global::System.Drawing.Color Unknown_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["Unknown_NodeColor"]));
            }
            set {
                this["Unknown_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color NoNode_NodeColor {
            get {
                return ((global::System.Drawing.Color)(this["NoNode_NodeColor"]));
            }
            set {
                this["NoNode_NodeColor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] CommandClassesStore {
            get {
                return ((byte[])(this["CommandClassesStore"]));
            }
            set {
                this["CommandClassesStore"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] NetworkKey {
            get {
                return ((byte[])(this["NetworkKey"]));
            }
            set {
                this["NetworkKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte[] StorageCustomHAL {
            get {
                return ((byte[])(this["StorageCustomHAL"]));
            }
            set {
                this["StorageCustomHAL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SecurityEnabled {
            get {
                return ((bool)(this["SecurityEnabled"]));
            }
            set {
                this["SecurityEnabled"] = value;
            }
        }
    }
}
