/*
 * Plugs a power-management component into a DLNA code-generation build, driven by two flags stored
 * in the settings' CustomSettings under the "PowerManagement" key. Initialize must run first so
 * that key holds a value before any member reads Property. Most overrides return file names,
 * folders or C code lines chosen by those flags. The device-side lines include marker comments
 * such as //{{{createPowerManagementInstance}}}. After generation, PostBuild fills those markers
 * and others in the generated C files with per-device code, replacing {{{PREFIX}}} with each
 * device's prefix, then strips the markers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using DLNABuilder;

namespace PowerManagement
{
    /// <summary>
    /// Two flags selecting what the build produces: isDevice adds the embedded power-management
    /// device side, isCP the controller side; both may be set at once.
    /// </summary>
    public struct PowerManagementProperty
    {
        public bool isDevice;
        public bool isCP;
    }

    public class PowerManagementPlugin : DLNABuilderPlugin
    {
        /// <summary>
        /// Unboxes the struct stored in CustomSettings on every read, so callers get a copy and
        /// changing its fields does not write back to the settings. The cast throws if the key
        /// holds null or another type, which Initialize prevents by seeding a default.
        /// </summary>
        protected PowerManagementProperty Property
        {
            get
            {
                return (PowerManagementProperty)CurrentSettings.CustomSettings["PowerManagement"];
            }
        }

        public static PowerManagementProperty GetDefaultProperties()
        {
            // Defaults enable the device side only; Initialize uses them when the settings hold no
            // entry yet.
            return new PowerManagementProperty { isDevice = true, isCP = false };
        }


        /// <summary>
        /// Initialize this plugin
        /// </summary>
        /// <param name="settings">Settings to use</param>
        public override void Initialize(DLNASettings settings)
        {
            base.Initialize(settings);
            // Only fills an absent entry, so flags already present in the settings survive
            // initialization.
            if (CurrentSettings.CustomSettings["PowerManagement"] == null)
            {
                CurrentSettings.CustomSettings["PowerManagement"] = PowerManagementPlugin.GetDefaultProperties();
            }
            return;
        }



        /// <summary>
        /// Perform any actions required prior to the build
        /// </summary>
        /// <param name="devices">List of active devices for this build</param>
        public override void PreBuild(UPnPDevice[] devices)
        {
            // With the device box ticked, every active device gets the embedded device from
            // PowerManagement.upnpsg. The configuration folder sits next to Components. The [0]
            // indexing throws if the folder or the file is absent.
            if (Property.isDevice)
            {
                foreach (UPnPDevice d in devices)
                {
                    //
                    // Add the Power Management EmbeddedDevice
                    //
                    d.AddEmbeddedDeviceFromConfigurationFile = this.Components.Parent.GetDirectories("ConfigurationFiles")[0].GetFiles("PowerManagement.upnpsg")[0];
                    d.DependsOn = true;
                }
            }
            return;
        }



        /// <summary>
        /// Reads the whole file, inserts a newline plus the text after the first occurrence of the
        /// marker, and writes the file back. The marker stays in place, so repeated calls for
        /// several devices stack their text after it, with the latest call's text nearest the
        /// marker. Example: data "a//Mb" with marker "//M" and text "X" gives "a//M\nXb"; a second
        /// call with "Y" gives "a//M\nY\nXb".
        /// </summary>
        public static void InsertStringAfterMarker(string fileFullPath, string marker, string devicePrefix, string stringToInsert)
        {

            StreamReader SR = new StreamReader(fileFullPath);
            string data = SR.ReadToEnd();
            SR.Close();
            int MarkerIndex = (data.IndexOf(marker)) + marker.Length;
            // Every {{{PREFIX}}} in the template becomes the device prefix, so one template serves
            // each device.
            string textToInsert = stringToInsert.Replace("{{{PREFIX}}}", devicePrefix);
            data = data.Insert(MarkerIndex, "\n" + textToInsert);

            StreamWriter SW = new StreamWriter(fileFullPath);
            SW.Write(data);
            SW.Close();

        }

        /// <summary>
        /// Deletes every occurrence of the marker text and rewrites the file; it must run after all
        /// insertions, since InsertStringAfterMarker locates its position by the marker.
        /// </summary>
        public static void RemoveMarker(string fileFullPath, string marker)
        {

            StreamReader SR = new StreamReader(fileFullPath);
            string data = SR.ReadToEnd();
            SR.Close();
            data = data.Replace(marker, "");
            StreamWriter SW = new StreamWriter(fileFullPath);
            SW.Write(data);
            SW.Close();

        }

        /// <summary>
        /// Perform any actions required after the build
        /// </summary>
        /// <param name="devices">List of active devices for this build</param>
        /// <param name="SavePath">Directory that contains the generated files</param>
        public override void PostBuild(UPnPDevice[] devices, DirectoryInfo SavePath)
        {
            // Perform any modifications to the generated files. They are the device side's: the
            // PowerManagement folder and the main.c markers exist only when isDevice is set.
            if (!Property.isDevice) return;
            // Each device contributes its own globals, handlers and setup function, named by its
            // prefix, so with two devices each marker ends up followed by two blocks.
            foreach (UPnPDevice d in devices)
            {
                // Binds this device's action function pointers to the shared PM_ handlers inside
                // the generated PowerManagement.c.
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.c", "//{{{actionHandlers}}}", d.Prefix, @"	
{{{PREFIX}}}FP_PowerManagementService_CheckIfNodeIsAP = ({{{PREFIX}}}_ActionHandler_PowerManagementService_CheckIfNodeIsAP)&PM_PowerManagementService_CheckIfNodeIsAP;
{{{PREFIX}}}FP_PowerManagementService_CheckIfPMSupported = ({{{PREFIX}}}_ActionHandler_PowerManagementService_CheckIfPMSupported)&PM_PowerManagementService_CheckIfPMSupported;
{{{PREFIX}}}FP_PowerManagementService_GetNumNICs = ({{{PREFIX}}}_ActionHandler_PowerManagementService_GetNumNICs)&PM_PowerManagementService_GetNumNICs;
{{{PREFIX}}}FP_PowerManagementService_GetParamsForNIC= ({{{PREFIX}}}_ActionHandler_PowerManagementService_GetParamsForNIC)&PM_PowerManagementService_GetParamsForNIC;
{{{PREFIX}}}FP_PowerManagementService_GetWakeUpPattern= ({{{PREFIX}}}_ActionHandler_PowerManagementService_GetWakeUpPattern)&PM_PowerManagementService_GetWakeUpPattern;
{{{PREFIX}}}FP_PowerManagementService_SynchronizeAllData= ({{{PREFIX}}}_ActionHandler_PowerManagementService_SynchronizeAllData)&PM_PowerManagementService_SynchronizeAllData;
{{{PREFIX}}}FP_PowerManagementService_synchronizeDataForOneEntry= ({{{PREFIX}}}_ActionHandler_PowerManagementService_synchronizeDataForOneEntry)&PM_PowerManagementService_synchronizeDataForOneEntry;
										");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.c", "//{{{rootDeviceIncludes}}}", d.Prefix, @"#include ""{{{PREFIX}}}MicroStack.h""");
                // These main.c markers exist because ApplicationGlobals, Main_Shutdown and
                // Main_Init emitted them for the device side; here they receive a per-device PM
                // instance global and a free of that device's pattern buffer.
                InsertStringAfterMarker(SavePath.FullName + @"\main.c", "//{{{powerManagementInstances}}}", d.Prefix, "PM {{{PREFIX}}}PMInstance;");
                InsertStringAfterMarker(SavePath.FullName + @"\main.c", "//{{{shutdownDevices}}}", d.Prefix, "free({{{PREFIX}}}Pattern);");



                // The generated code creates the device's PM instance from its microstack's
                // response and state-setting callbacks, then runs the per-device setup defined at
                // the sampleSetup marker. It also sets the friendly name and initial state values,
                // and stores the instance in the microstack token's InstanceToken.
                InsertStringAfterMarker(SavePath.FullName + @"\main.c", "//{{{createPowerManagementInstance}}}", d.Prefix, @"
	{{{PREFIX}}}PMInstance = PM_Method_Create(MicroStackChain,
			{{{PREFIX}}}GetConfiguration()->MicrostackToken,
			&({{{PREFIX}}}GetConfiguration()->{{{PREFIX}}}_Device_{{{PREFIX}}}PowerManagement->User),
			&{{{PREFIX}}}Response_PowerManagementService_CheckIfNodeIsAP,
			&{{{PREFIX}}}Response_PowerManagementService_CheckIfPMSupported,
			&{{{PREFIX}}}Response_PowerManagementService_GetNumNICs,
			&{{{PREFIX}}}Response_PowerManagementService_GetParamsForNIC,
			&{{{PREFIX}}}Response_PowerManagementService_GetWakeUpPattern,
			&{{{PREFIX}}}Response_PowerManagementService_SynchronizeAllData,
			&{{{PREFIX}}}Response_PowerManagementService_synchronizeDataForOneEntry,
			&{{{PREFIX}}}SetState_PowerManagementService_SleepState,
			&{{{PREFIX}}}SetState_PowerManagementService_SyncOneDataEntry,
			&{{{PREFIX}}}SendByeBye,
			&{{{PREFIX}}}SendNotify
			);

	{{{PREFIX}}}PM_Sample_Application_Setup({{{PREFIX}}}PMInstance);
	{{{PREFIX}}}GetConfiguration()->{{{PREFIX}}}_Device_{{{PREFIX}}}PowerManagement->FriendlyName=""Power Management"";
	{{{PREFIX}}}SetState_PowerManagementService_SleepState({{{PREFIX}}}GetConfiguration()->MicrostackToken,0);
	{{{PREFIX}}}SetState_PowerManagementService_SyncOneDataEntry({{{PREFIX}}}GetConfiguration()->MicrostackToken,""a"");
	((struct TokenLocator*){{{PREFIX}}}GetConfiguration()->MicrostackToken)->InstanceToken = {{{PREFIX}}}PMInstance;
					");
                // Declares the per-device SendByeBye and SendNotify functions that the instance
                // creation in main.c passes as callbacks.
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.h", "//{{{externDeclarations}}}", d.Prefix, @"
extern void {{{PREFIX}}}SendByeBye(void* upnp);
extern void {{{PREFIX}}}SendNotify(void* upnp);
					");

                // In PowerManagement_Impl.c each device's instance joins the sleep-state and
                // bye-bye calls, and the following if blocks pick the pattern buffer belonging to
                // the calling instance.
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{event_SleepState_AllPMInstance}}}", d.Prefix, @"
					PM_StateChange_SleepState({{{PREFIX}}}PMInstance, sleepState);
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{secondSendByeBye_AllPMInstance}}}", d.Prefix, @"
					SendByeBye({{{PREFIX}}}PMInstance);
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{SendByeBye_AllPMInstance}}}", d.Prefix, @"
					SendByeBye({{{PREFIX}}}PMInstance);
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{patternDefinition}}}", d.Prefix, @"
					char *{{{PREFIX}}}Pattern = NULL;
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{pCurrentPatternPtr}}}", d.Prefix, @"
				if(instance == {{{PREFIX}}}PMInstance)
					pCurrentPatternPtr = {{{PREFIX}}}Pattern;
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{pWakePatternPtr}}}", d.Prefix, @"
				if(instance == {{{PREFIX}}}PMInstance)
					pWakePatternPtr = (PWAKE_PATTERN){{{PREFIX}}}Pattern;
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{fnGetPattern}}}", d.Prefix, @"
				if(instance == {{{PREFIX}}}PMInstance)
					ret = fnGetPattern(&NumberOfPatterns, MAX_PATTERN_BUFFER, (PWAKE_PATTERN){{{PREFIX}}}Pattern);
					");
                // The generated setup allocates and zeroes a MAX_PATTERN_BUFFER-sized pattern
                // buffer for this device, points the shared Pattern variable at it, and wires the
                // instance's action handlers.
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{sampleSetup}}}", d.Prefix, @"
void {{{PREFIX}}}PM_Sample_Application_Setup(PM instance)
{
	DWORD pWThId = 0;

	{{{PREFIX}}}Pattern = (char *) malloc (MAX_PATTERN_BUFFER * sizeof (char)) ;
	Pattern = {{{PREFIX}}}Pattern;
	memset ({{{PREFIX}}}Pattern, 0, MAX_PATTERN_BUFFER) ;
	instance->action_CheckIfNodeIsAP = &Handle_CheckIfNodeIsAP;
	instance->action_CheckIfPMSupported = &Handle_CheckIfPMSupported;
	instance->action_GetNumNICs = &Handle_GetNumNICs;
	instance->action_GetParamsForNIC = &Handle_GetParamsForNIC;
	instance->action_GetWakeUpPattern = &Handle_GetWakeUpPattern;
	instance->action_SynchronizeAllData = &Handle_SynchronizeAllData;
	instance->action_synchronizeDataForOneEntry = &Handle_synchronizeDataForOneEntry;

}
					");
                // Declares the per-device instance, defined in main.c, and the pattern buffer,
                // defined in PowerManagement_Impl.c, for the files that include this header.
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.h", "//{{{externDeclarations}}}", d.Prefix, @"
extern PM {{{PREFIX}}}PMInstance;
extern char* {{{PREFIX}}}Pattern;
					");
                InsertStringAfterMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.h", "//{{{setupDeclarations}}}", d.Prefix, @"
void {{{PREFIX}}}PM_Sample_Application_Setup(PM instance);
					");
            }

            // Markers are removed only after the loop so every device's insertion can still find
            // them; with an empty device array they are simply stripped.
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.c", "//{{{actionHandlers}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.c", "//{{{rootDeviceIncludes}}}");
            RemoveMarker(SavePath.FullName + @"\main.c", "//{{{powerManagementInstances}}}");
            RemoveMarker(SavePath.FullName + @"\main.c", "//{{{shutdownDevices}}}");
            RemoveMarker(SavePath.FullName + @"\main.c", "//{{{createPowerManagementInstance}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement.h", "//{{{externDeclarations}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{event_SleepState_AllPMInstance}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{secondSendByeBye_AllPMInstance}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{SendByeBye_AllPMInstance}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{patternDefinition}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{pCurrentPatternPtr}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{pWakePatternPtr}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{fnGetPattern}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.c", "//{{{sampleSetup}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.h", "//{{{externDeclarations}}}");
            RemoveMarker(SavePath.FullName + @"\PowerManagement\PowerManagement_Impl.h", "//{{{setupDeclarations}}}");
        }



        public override void GetPluginInfo(out string Name, out string Description)
        {
            // Name and description shown for this plugin in the builder.
            Name = "Power Management";
            Description = "Power Management embedded device and/or control point.";
        }


        /// <summary>
        /// Show the form, and return a new settings
        /// </summary>
        /// <param name="Current">Current settings to start with</param>
        /// <returns>Final settings</returns>
        public override DLNASettings ShowAdvanced(DLNASettings Current)
        {
            // The result of ShowDialog is not checked; the form's CurrentSettings is returned
            // however the dialog was closed.
            Advanced F = new Advanced(Current);
            F.ShowDialog();
            return (F.CurrentSettings);
        }


        public override string[] GetDeviceBuilderConfigurationFileName()
        {
            // Only the controller side adds a service-generator file here; the device side gets
            // its file through PreBuild's embedded device instead. With neither flag set the array
            // is empty.
            ArrayList retVal = new ArrayList();
            if (Property.isDevice || Property.isCP)
            {
                if (Property.isCP)
                {
                    retVal.Add("PowerManagementCP.upnpsg");
                }
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }

        public override DirectoryInfo[] CopyFolder()
        {
            // Collects the component folders for each enabled side; GetDirectories returns an
            // empty array when no folder matches, so nothing is added for a missing folder.
            ArrayList retVal = new ArrayList();
            if (Property.isDevice)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagement"));
            }
            if (Property.isCP)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagementController"));
            }
            return ((DirectoryInfo[])retVal.ToArray(typeof(DirectoryInfo)));
        }
        public override DirectoryInfo[] AdditionalFolderSearchPath()
        {
            // Same folder selection as CopyFolder, returned here as extra search paths.
            ArrayList retVal = new ArrayList();
            if (Property.isDevice)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagement"));
            }
            if (Property.isCP)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagementController"));
            }
            return ((DirectoryInfo[])retVal.ToArray(typeof(DirectoryInfo)));
        }
        public override DirectoryInfo[] ProjectReferences()
        {
            // Same folder selection again, returned here as project references.
            ArrayList retVal = new ArrayList();
            if (Property.isDevice)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagement"));
            }
            if (Property.isCP)
            {
                retVal.AddRange(this.Components.GetDirectories("PowerManagementController"));
            }
            return ((DirectoryInfo[])retVal.ToArray(typeof(DirectoryInfo)));
        }

        public override string[] ApplicationIncludes()
        {
            // HiddenWindow.h goes with the device side, whose Main_Init lines start a
            // StartHiddenWindow thread.
            ArrayList retVal = new ArrayList();
            if (Property.isDevice)
            {
                retVal.Add(@"PowerManagement_Impl.h");
                retVal.Add(@"HiddenWindow.h");
            }
            if (Property.isCP)
            {
                retVal.Add("PowerManagementController_Impl.h");
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }
        public override string[] AdditionalLibraryDependencies()
        {
            // Returned regardless of the flags, so both libraries are listed even when only the
            // controller side, or neither side, is enabled.
            string[] retVal = new string[2];
            retVal[0] = "PwrMgmtIf.lib";
            retVal[1] = "IPHlpApi.Lib";
            return retVal;
        }
        public override DirectoryInfo[] AdditionalLibrarySearchPath()
        {
            DirectoryInfo[] retVal = new DirectoryInfo[1];
            // A backslash is added only when SavePath lacks one. Example: SavePath C:\out becomes
            // C:\out\PowerManagement\Pattern\lib\Release, and C:\out\ gives the same result.
            String postFix = @"PowerManagement\Pattern\lib\Release";
            if (!(this.CurrentSettings.SavePath.EndsWith(@"\"))) postFix = @"\" + postFix;
            retVal[0] = new DirectoryInfo(this.CurrentSettings.SavePath + postFix);
            return retVal;
        }

        public override void IPAddressMonitor(out string[] MethodHandler)
        {
            // The controller side supplies one line that tells its controller about IP address
            // changes; otherwise an empty array, not null, is handed back.
            if (Property.isCP)
            {
                MethodHandler = new string[1];
                MethodHandler[0] = "PMContoller_NotifyMicrostackOfIPAddressChange(main_PMController);";
            }
            else
            {
                MethodHandler = new string[0];
            }
        }

        public override string[] Main_VariableInit()
        {
            ArrayList retVal = new ArrayList();
            if (Property.isDevice)
            {
                // pWThId receives the thread id from the CreateThread call that Main_Init emits
                // for the device side, so it is declared under the same flag.
                retVal.Add("DWORD pWThId=0;");
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }


        public override string[] ApplicationGlobals()
        {
            ArrayList retVal = new ArrayList();
            // For the device side only a marker is emitted; PostBuild later replaces it with one
            // PM instance global per device. The controller side gets a single global controller.
            if (Property.isDevice)
            {
                retVal.Add("//{{{powerManagementInstances}}}");
            }
            if (Property.isCP)
            {
                retVal.Add("PMController main_PMController;");
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }



        public override string[] Main_Init()
        {
            ArrayList retVal = new ArrayList();
            // Device side: the marker later becomes per-device instance creation, and a
            // hidden-window thread is then started. Controller side: one controller is created
            // with device added and removed callbacks, and its setup runs on it.
            if (Property.isDevice)
            {
                retVal.Add("//{{{createPowerManagementInstance}}}");
                retVal.Add("CreateThread(NULL, 0, &StartHiddenWindow, NULL, 0, &pWThId);");
            }
            if (Property.isCP)
            {
                retVal.Add("main_PMController = PMController_Create(MicroStackChain, NULL, NULL, NULL, &OnPMDeviceAdded, &OnPMDeviceRemoved);");
                retVal.Add("PMCP_Sample_Application_Setup(main_PMController);");
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }
        public override string[] Main_Shutdown()
        {
            ArrayList retVal = new ArrayList();
            // Only the device side has shutdown code, which PostBuild inserts at this marker as
            // one free per device pattern buffer.
            if (Property.isDevice)
            {
                retVal.Add("//{{{shutdownDevices}}}");
            }
            return ((string[])retVal.ToArray(typeof(string)));
        }

    }
}
