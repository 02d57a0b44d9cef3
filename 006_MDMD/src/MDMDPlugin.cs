/*
 * Plugin for a DLNA code builder that supplies the parts of a mobile download controller
 * application: device configuration files, component folders, libraries, C includes, globals,
 * locals, handler functions and start-up code for main. Each piece is computed on demand from the
 * target platform and from three feature flags stored as an MDMDProperty under the "M-DMD"
 * custom-settings key. Initialize, ShowAdvanced and the dialog each create that entry if it is
 * missing, and Property reads it on every call. Symbols declared in one generated piece, such as
 * MDMD_Browser, The_PrintingController and OnPR_Servers, are used in others, so the flag and
 * platform conditions around them have to match.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using DLNABuilder;

namespace MDMD
{
    /// <summary>
    /// Feature flags chosen in the advanced dialog; because this is a struct, each read from the
    /// settings collection gives an independent copy.
    /// </summary>
    public struct MDMDProperty
    {
        public Boolean SupportsUpload;
        public Boolean SupportsPrinting;
        public Boolean SupportsPush;
    }

    public class MDMDPlugin: DLNABuilderPlugin
    {
        #region Static Methods

        /// <summary>
        /// All three flags off, so a fresh configuration builds only the base download controller.
        /// </summary>
        static public MDMDProperty GetDefaultProperty()
        {
            MDMDProperty d = new MDMDProperty();

            d.SupportsUpload = false;
            d.SupportsPrinting = false;
            d.SupportsPush = false;

            return(d);
        }

        #endregion Static Methods

        #region Properties

        /// <summary>
        /// Unboxes the current "M-DMD" entry on every access, so the generators see the dialog's
        /// latest choices; the cast needs the entry to exist and to hold an MDMDProperty.
        /// </summary>
        public MDMDProperty Property
        {
            get
            {
                return( (MDMDProperty) CurrentSettings.CustomSettings["M-DMD"]);
            }
        }

        #endregion Properties

        public MDMDPlugin(): base()
        {
        }

        public override void Initialize(DLNASettings settings)
        {
            base.Initialize (settings);

            // Seeds defaults only when no entry exists, so an entry that is already present keeps
            // its flags.
            if( CurrentSettings.CustomSettings.Contains( "M-DMD") == false)
            {
                CurrentSettings.CustomSettings["M-DMD"] = MDMDPlugin.GetDefaultProperty();
            }
        }

        #region DLNABuilderPlugin Methods

        /// <summary>
        /// The name matches the "M-DMD" key under which the flags are stored.
        /// </summary>
        public override void GetPluginInfo(out String Name, out String Description)
        {
            Name = "M-DMD";
            Description = "Mobile Digital Media Download Controller: Download content from a DMS";
        }

        /// <summary>
        /// Always names the MDMD device file, then adds the printing file and the push file when
        /// those flags are on; upload adds no file here. With printing and push both on, the result
        /// is three names in that order.
        /// </summary>
        public override String[] GetDeviceBuilderConfigurationFileName()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add("DLNA15_MDMD.upnpsg");

            if( Property.SupportsPrinting == true)
            {
                Temp.Add("DLNA15_PRC.upnpsg");
            }

            if( Property.SupportsPush == true)
            {
                Temp.Add("DLNA15_DMR_CP.upnpsg");
            }

            // ToArray with the element type yields a typed String array, which the cast to
            // String[] requires.
            return((String[]) Temp.ToArray( typeof(String)));
        }

        public override String[] AdditionalLibraryDependencies()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            // Only Symbian builds link an extra library; every other target gets an empty array,
            // not null.
            if( CurrentSettings.Target == TargetPlatform.Symbian)
            {
                Temp.Add("efsrv.lib");
            }

            return((String[]) Temp.ToArray( typeof(String)));
        }

        /// <summary>
        /// Builds the component folders to copy: seven always, then the Symbian file wrapper, then
        /// one folder for upload, one for printing and two for push. A Symbian build with only
        /// upload on yields nine entries. Each lookup takes element 0 of the search result, so a
        /// missing component folder makes the call throw.
        /// </summary>
        public override DirectoryInfo[] CopyFolder()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add(Components.GetDirectories("CdsObjects")[0]);
            Temp.Add(Components.GetDirectories("HttpFiles")[0]);
            Temp.Add(Components.GetDirectories("MediaServerBrowser")[0]);
            Temp.Add(Components.GetDirectories("FileAbstractionFiles")[0]);
            Temp.Add(Components.GetDirectories("ProtocolInfoParser")[0]);
            Temp.Add(Components.GetDirectories("StringUtils")[0]);
            Temp.Add(Components.GetDirectories("DownloadController")[0]);

            if( CurrentSettings.Target == TargetPlatform.Symbian)
            {
                Temp.Add(Components.GetDirectories("SymbianWrapper_FileAbstraction")[0]);
            }

            if( Property.SupportsUpload == true)
            {
                Temp.Add(Components.GetDirectories("UploadController")[0]);
            }

            if( Property.SupportsPrinting == true)
            {
                Temp.Add(Components.GetDirectories("PrintingController")[0]);
            }

            if( Property.SupportsPush == true)
            {
                Temp.Add(Components.GetDirectories("PushController")[0]);
                Temp.Add(Components.GetDirectories("MediaRendererCP")[0]);
            }

            return((DirectoryInfo[]) Temp.ToArray( typeof(DirectoryInfo)));
        }

        /// <summary>
        /// Returns the same folder list as CopyFolder, built under the same conditions and in the
        /// same order.
        /// </summary>
        public override DirectoryInfo[] AdditionalFolderSearchPath()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add(Components.GetDirectories("CdsObjects")[0]);
            Temp.Add(Components.GetDirectories("HttpFiles")[0]);
            Temp.Add(Components.GetDirectories("MediaServerBrowser")[0]);
            Temp.Add(Components.GetDirectories("FileAbstractionFiles")[0]);
            Temp.Add(Components.GetDirectories("ProtocolInfoParser")[0]);
            Temp.Add(Components.GetDirectories("StringUtils")[0]);
            Temp.Add(Components.GetDirectories("DownloadController")[0]);

            if( CurrentSettings.Target == TargetPlatform.Symbian)
            {
                Temp.Add(Components.GetDirectories("SymbianWrapper_FileAbstraction")[0]);
            }

            if( Property.SupportsUpload == true)
            {
                Temp.Add(Components.GetDirectories("UploadController")[0]);
            }

            if( Property.SupportsPrinting == true)
            {
                Temp.Add(Components.GetDirectories("PrintingController")[0]);
            }

            if( Property.SupportsPush == true)
            {
                Temp.Add(Components.GetDirectories("PushController")[0]);
                Temp.Add(Components.GetDirectories("MediaRendererCP")[0]);
            }

            return((DirectoryInfo[]) Temp.ToArray( typeof(DirectoryInfo)));
        }

        /// <summary>
        /// Again the same list as CopyFolder and AdditionalFolderSearchPath; a component added to
        /// one of the three methods is not picked up by the other two.
        /// </summary>
        public override DirectoryInfo[] ProjectReferences()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add(Components.GetDirectories("CdsObjects")[0]);
            Temp.Add(Components.GetDirectories("HttpFiles")[0]);
            Temp.Add(Components.GetDirectories("MediaServerBrowser")[0]);
            Temp.Add(Components.GetDirectories("FileAbstractionFiles")[0]);
            Temp.Add(Components.GetDirectories("ProtocolInfoParser")[0]);
            Temp.Add(Components.GetDirectories("StringUtils")[0]);
            Temp.Add(Components.GetDirectories("DownloadController")[0]);

            if( CurrentSettings.Target == TargetPlatform.Symbian)
            {
                Temp.Add(Components.GetDirectories("SymbianWrapper_FileAbstraction")[0]);
            }

            if( Property.SupportsUpload == true)
            {
                Temp.Add(Components.GetDirectories("UploadController")[0]);
            }

            if( Property.SupportsPrinting == true)
            {
                Temp.Add(Components.GetDirectories("PrintingController")[0]);
            }

            if( Property.SupportsPush == true)
            {
                Temp.Add(Components.GetDirectories("PushController")[0]);
                Temp.Add(Components.GetDirectories("MediaRendererCP")[0]);
            }

            return((DirectoryInfo[])Temp.ToArray(typeof(DirectoryInfo)));
        }

        public override String[] ApplicationIncludes()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add("FilteringBrowser.h");
            Temp.Add("CdsObject.h");
            Temp.Add("CdsDidlSerializer.h");
            Temp.Add("DLNAProtocolInfo.h");

            Temp.Add("DownloadController.h");

            // Upload contributes only this header, its folder and its Main_Init call; it adds no
            // globals, callbacks or IP handler.
            if( Property.SupportsUpload == true)
            {
                Temp.Add("UploadController.h");
            }

            if( Property.SupportsPrinting == true)
            {
                Temp.Add("PrintingController.h");
                Temp.Add("XhtmlFileUtilities.h");
            }

            if( Property.SupportsPush == true)
            {
                Temp.Add("PushController.h");
                Temp.Add("MicroAVRCP.h");
            }

            return((String[]) Temp.ToArray( typeof(String)));
        }

        public override String[] ApplicationGlobals()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            // The CRLF padding places the forward declaration on its own lines among the other
            // globals.
            Temp.Add("\r\nvoid Common__CP_IPAddressListChanged();\r\n");

            // Untyped handle to the filtering browser; it is assigned in the Main_Init code and
            // read by the server callback and the IP address handler.
            Temp.Add( "void *MDMD_Browser;");

            if( Property.SupportsPrinting == true)
            {
                // Defines the folder name that Main_Init's sprintf calls use to build dataDir; it
                // is emitted only with printing, the same condition under which that code is
                // generated.
                Temp.Add( "#define APP_DATA_FOLDER_NAME \"WebData\"\r\n");
                // Global printing controller handle, created in Main_Init and passed to
                // PRC_NotifyIPAddressChange by IPAddressMonitor.
                Temp.Add( "PRC The_PrintingController;\r\n");
            }

            if( Property.SupportsPush == true)
            {
                // Starts as NULL and is set by PushController_Create in the generated start-up
                // code.
                Temp.Add( "PC_Token ThePushController = NULL;");
            }

            return((String[]) Temp.ToArray( typeof(String)));
        }

        public override String[] Main_VariableInit()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            //Add for Local variables within Main()
            Temp.Add( "struct FB_PageInfo MDMD_pi;");

            if( Property.SupportsPrinting == true)
            {
                // cwd is declared only for the targets on which Main_Init calls
                // GetCurrentDirectory, meaning everything except Windows Mobile 5 and 6; if the
                // two conditions differed, the generated main would use an undeclared variable.
                if( ((CurrentSettings.Target != TargetPlatform.WindowsMobile5) && 
                    (CurrentSettings.Target != TargetPlatform.WindowsMobile6)))
                {
                    Temp.Add("\tchar cwd[1024];");
                }

                // Both buffers hold 1024 chars, the same size passed to GetCurrentDirectory.
                // dataDir receives cwd plus the folder name, so a cwd of C:\app gives
                // C:\app\WebData\.
                Temp.Add("\tchar dataDir[1024];");
            }

            return((String[]) Temp.ToArray( typeof(String)));
        }

        public override void IPAddressMonitor(out String[] MethodHandler)
        {
            // The array length follows the printing flag so that slot 1 exists exactly when the
            // printing handler is written below.
            if( Property.SupportsPrinting == true)
            {
                MethodHandler = new string[2];
            }
            else
            {
                MethodHandler = new string[1];
            }
            
            // Slot 0 always notifies the browser created in Main_Init.
            MethodHandler[0] = "\tFB_NotifyIPAddressChange(MDMD_Browser);";

            if( Property.SupportsPrinting == true)
            {
                MethodHandler[1] = "\tPRC_NotifyIPAddressChange(The_PrintingController);";
            }
        }

        /// <summary>
        /// Fixed defines, independent of the target and the flags.
        /// </summary>
        public override String[] PrecompilerDefines()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();

            Temp.Add( "MSCP");
            Temp.Add( "MICROSTACK_NO_STDAFX");

            return((String[])Temp.ToArray( typeof(String)));
        }

        /// <summary>
        /// All generated C functions are appended to one builder and returned as a single-element
        /// array, so their order in the string is their order in the output.
        /// </summary>
        public override String[] Methods()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();
            System.Text.StringBuilder MethodBuilder = new StringBuilder();

            // Generated media-server callback: it reports a server appearing or disappearing,
            // frees the results cached on a removed device, and refreshes the browser while it
            // shows the root listing.
            MethodBuilder.Append("void MDMD_OnFB_Servers (int RemoveFlag, char * udn)\r\n");
            MethodBuilder.Append("{\r\n");

            // Windows Mobile output logs through a wide-character CString on the object named
            // that, so the UTF-8 friendly name is converted first. The call with a zero-length
            // buffer and input length -1 returns the needed count including the terminator; the
            // buffer is then allocated and filled.
            if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
            {
                MethodBuilder.Append("\tCString T;\r\n");

                MethodBuilder.Append("\twchar_t *FriendlyName=NULL;\r\n");
                MethodBuilder.Append("\tint FriendlyNameLength;\r\n");
                MethodBuilder.Append("\tFriendlyNameLength = MultiByteToWideChar(CP_UTF8,0,FB_GetDevice(udn)->FriendlyName,-1,FriendlyName,0);\r\n");
                MethodBuilder.Append("\tFriendlyName = (wchar_t*)malloc(sizeof(wchar_t)*FriendlyNameLength);\r\n");
                MethodBuilder.Append("\tMultiByteToWideChar(CP_UTF8,0,FB_GetDevice(udn)->FriendlyName,-1,FriendlyName,FriendlyNameLength);\r\n");
            }

            MethodBuilder.Append("\r\n");

            MethodBuilder.Append("\tif(RemoveFlag==0)\r\n");
            MethodBuilder.Append("\t{\r\n");

            if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
            {
                MethodBuilder.Append("\t\tT.Format(_T(\"Found Media Server: %s\\r\\n\"),FriendlyName);\r\n");
                MethodBuilder.Append("\t\tthat->m_Text += T;\r\n");
                MethodBuilder.Append("\t\tthat->SendMessage(WM_USER_UPDATE);\r\n");
            }
            else
            {
                MethodBuilder.Append("\t\tprintf(\"Found Media Server: %s\\r\\n\",FB_GetDevice(udn)->FriendlyName );\r\n");
            }

            MethodBuilder.Append("\t}\r\n");
            MethodBuilder.Append("\telse\r\n");
            MethodBuilder.Append("\t{\r\n");

            if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
            {
                MethodBuilder.Append("\t\tT.Format(_T(\"Removed Media Server: %s\\r\\n\"),FriendlyName);\r\n");
                MethodBuilder.Append("\t\tthat->m_Text += T;\r\n");
                MethodBuilder.Append("\t\tthat->SendMessage(WM_USER_UPDATE);\r\n");
            }
            else
            {
                MethodBuilder.Append("\t\tprintf(\"Removed Media Server: %s\\r\\n\",FB_GetDevice(udn)->FriendlyName );\r\n");
            }

            MethodBuilder.Append("\t\tFB_DestroyResults((struct FB_ResultsInfo*)FB_GetDevice(udn)->Tag);\r\n");
            MethodBuilder.Append("\t}\r\n");
            // The refresh is skipped when the stack chain is NULL or being destroyed, or when the
            // browser handle has not been assigned; only the all-roots context is refreshed.
            MethodBuilder.Append("\tif(MicroStackChain!=NULL && !ILibIsChainBeingDestroyed(MicroStackChain) && MDMD_Browser!=NULL)\r\n");
            MethodBuilder.Append("\t{\r\n");
            MethodBuilder.Append("\t\tif (FB_ContextIsAllRoots(MDMD_Browser))\r\n");
            MethodBuilder.Append("\t\t{\r\n");
            MethodBuilder.Append("\t\t\tFB_Refresh(MDMD_Browser);\r\n");
            MethodBuilder.Append("\t\t} \r\n");
            MethodBuilder.Append("\t}\r\n");

            if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
            {
                // Frees the wide name allocated at the top; it follows both branches, so every
                // path of the Windows Mobile version releases it.
                MethodBuilder.Append("\tfree(FriendlyName);\r\n");
            }

            MethodBuilder.Append("}\r\n");
            // Keeps the first results set seen for a server on its device Tag, reached through the
            // tail object of the list. Empty sets and later sets for the same device are destroyed at once, and
            // the stored set is freed when the server is removed.
            MethodBuilder.Append("void MDMD_OnFB_Results (void *fbObj, struct FB_ResultsInfo* results)\r\n");
            MethodBuilder.Append("{\r\n");
            MethodBuilder.Append("\tstruct FB_ResultsInfo* resultsInfo = FB_GetResults(fbObj);\r\n");
            MethodBuilder.Append("\tvoid *node = ILibLinkedList_GetNode_Tail(resultsInfo->LinkedList);\r\n");
            // The ternary avoids reading from a NULL node on an empty list; cdsObj is only
            // dereferenced after the NULL check below.
            MethodBuilder.Append("\tstruct CdsObject* cdsObj = (node==NULL) ? NULL : (struct CdsObject*)ILibLinkedList_GetDataFromNode(node);\r\n");
            MethodBuilder.Append("\tif(node==NULL)\r\n");
            MethodBuilder.Append("\t{\r\n");
            MethodBuilder.Append("\t\tFB_DestroyResults(resultsInfo);\r\n");
            MethodBuilder.Append("\t\treturn;\r\n");
            MethodBuilder.Append("\t}\r\n");
            MethodBuilder.Append("\tif(cdsObj->CpInfo.ServiceObject->Parent->Tag==NULL)\r\n");
            MethodBuilder.Append("\t{\r\n");
            MethodBuilder.Append("\t\tcdsObj->CpInfo.ServiceObject->Parent->Tag = resultsInfo; // Save this for later\r\n");
            MethodBuilder.Append("\t}\r\n");
            MethodBuilder.Append("\telse\r\n");
            MethodBuilder.Append("\t{\r\n");
            MethodBuilder.Append("\t\tFB_DestroyResults(resultsInfo);\r\n");
            MethodBuilder.Append("\t}\r\n");
            MethodBuilder.Append("}\r\n\r\n");

            // OnPR_Servers is emitted only with printing, matching the PRC_Create call in
            // Main_Init that passes it as the printer discovery callback.
            if( Property.SupportsPrinting == true)
            {
                MethodBuilder.Append("void OnPR_Servers (int remove_flag, struct UPnPDevice* device)\r\n");
                MethodBuilder.Append("{\r\n");

                // Same UTF-8 to wide conversion as in the media-server callback, here taking the
                // name directly from the UPnP device struct.
                if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                    (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
                {
                    MethodBuilder.Append("\tCString T;\r\n");

                    MethodBuilder.Append("\twchar_t *FriendlyName=NULL;\r\n");
                    MethodBuilder.Append("\tint FriendlyNameLength;\r\n");
                    MethodBuilder.Append("\tFriendlyNameLength = MultiByteToWideChar(CP_UTF8,0,device->FriendlyName,-1,FriendlyName,0);\r\n");
                    MethodBuilder.Append("\tFriendlyName = (wchar_t*)malloc(sizeof(wchar_t)*FriendlyNameLength);\r\n");
                    MethodBuilder.Append("\tMultiByteToWideChar(CP_UTF8,0,device->FriendlyName,-1,FriendlyName,FriendlyNameLength);\r\n");
                }

                MethodBuilder.Append("\r\n");
                MethodBuilder.Append("\tif(remove_flag==0)\r\n");
                MethodBuilder.Append("\t{\r\n");

                if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                    (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
                {
                    MethodBuilder.Append("\t\tT.Format(_T(\"Found Printer Device: %s\\r\\n\"),FriendlyName);\r\n");
                    MethodBuilder.Append("\t\tthat->m_Text += T;\r\n");
                    MethodBuilder.Append("\t\tthat->SendMessage(WM_USER_UPDATE);\r\n");
                }
                else
                {
                    MethodBuilder.Append("\t\tprintf(\"Found Printer Device: %s\\r\\n\",device->FriendlyName);\r\n");
                }

                MethodBuilder.Append("\t}\r\n");
                MethodBuilder.Append("\telse\r\n");
                MethodBuilder.Append("\t{\r\n");

                if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                    (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
                {
                    MethodBuilder.Append("\t\tT.Format(_T(\"Removed Printer Device: %s\\r\\n\"),FriendlyName);\r\n");
                    MethodBuilder.Append("\t\tthat->m_Text += T;\r\n");
                    MethodBuilder.Append("\t\tthat->SendMessage(WM_USER_UPDATE);\r\n");
                }
                else
                {
                    MethodBuilder.Append("\t\tprintf(\"Removed Printer Device: %s\\r\\n\",device->FriendlyName );\r\n");
                }

                MethodBuilder.Append("\t}\r\n");

                if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                    (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
                {
                    MethodBuilder.Append("\tfree(FriendlyName);\r\n");
                }

                MethodBuilder.Append("}\r\n\r\n");
            }

            Temp.Add(MethodBuilder.ToString());

            return((String[]) Temp.ToArray( typeof(String)));
        }

        /// <summary>
        /// Start-up code for main: controllers are set up first, then the filtering browser whose
        /// two callbacks come from Methods, and finally its paging setup.
        /// </summary>
        public override String[] Main_Init()
        {
            System.Collections.ArrayList Temp = new System.Collections.ArrayList();
            System.Text.StringBuilder MethodBuilder;

            MethodBuilder = new StringBuilder();

            MethodBuilder.Append("printf(\"Mobile Digitial Media Download Controller\\r\\n\\r\\n\");\r\n\r\n");

            // The download controller is always initialized; the upload, printing and push
            // controllers follow only when their flags are set.
            MethodBuilder.Append("\tDMD_Initialize(MicroStackChain, ILib_Pool);\r\n");

            if( Property.SupportsUpload == true)
            {
                MethodBuilder.Append("\t// Initialize the Upload Controller...\r\n");
                MethodBuilder.Append("\tDMU_Initialize(MicroStackChain, ILib_Pool);\r\n");
            }


            if( Property.SupportsPrinting == true)
            {
                if( (CurrentSettings.Target == TargetPlatform.WindowsMobile5) ||
                    (CurrentSettings.Target == TargetPlatform.WindowsMobile6))
                {
                    // With the define from ApplicationGlobals, dataDir becomes \WebData\ at the
                    // filesystem root.
                    MethodBuilder.Append("\tsprintf(dataDir,\"\\\\%s\\\\\", APP_DATA_FOLDER_NAME );\r\n");
                }
                else
                {
                    // On the other targets, main returns FALSE when GetCurrentDirectory reports
                    // failure by returning 0.
                    MethodBuilder.Append("\tif( GetCurrentDirectory(1024, cwd) == 0)\r\n");
                    MethodBuilder.Append("\t{\r\n");
                    MethodBuilder.Append("\t\treturn FALSE;\r\n");
                    MethodBuilder.Append("\t}\r\n\r\n");
                    MethodBuilder.Append("\tsprintf(dataDir,\"%s\\\\%s\\\\\", cwd, APP_DATA_FOLDER_NAME );\r\n");
                }

                // Passes OnPR_Servers, which Methods defines under the same printing flag.
                MethodBuilder.Append("\tThe_PrintingController = PRC_Create(MicroStackChain, ILib_Pool, NULL, dataDir, NULL, OnPR_Servers);\r\n");
            }

            if( Property.SupportsPush == true)
            {
                MethodBuilder.Append("\t// Create a Push Controller instance...\r\n");
                MethodBuilder.Append("\tThePushController = PushController_Create(MicroStackChain, ILib_Pool, NULL);\r\n");
            }

            MethodBuilder.Append("\tFB_Init();\r\n");
            // Assigns the global declared by ApplicationGlobals after FB_Init, wiring in both
            // callbacks generated by Methods.
            MethodBuilder.Append("\tMDMD_Browser = FB_CreateFilteringBrowser(MicroStackChain, ILib_Pool, MDMD_OnFB_Results, MDMD_OnFB_Servers, NULL);\r\n");
            MethodBuilder.Append("\t//TODO: You can configure how many things to show at once here\r\n");
            // The page info is zeroed before the two fields are set, so every other member starts
            // at zero; PageSize 9 sets how many results make up one page.
            MethodBuilder.Append("\tmemset(&MDMD_pi, 0, sizeof(struct FB_PageInfo));\r\n");
            MethodBuilder.Append("\tMDMD_pi.PageSize = 9;//FB_MAX_PAGE_SIZE;\r\n");
            MethodBuilder.Append("\tMDMD_pi.ExamineMethod = NULL; //OnExamineObject\r\n");
            MethodBuilder.Append("\tFB_SetPageInfo(MDMD_Browser, &MDMD_pi);\r\n");

            Temp.Add(MethodBuilder.ToString());

            return((String[]) Temp.ToArray( typeof(String)));
        }

        /// <summary>
        /// Makes sure the entry exists, runs the dialog modally and returns the same settings
        /// object whatever the dialog result: Accept has already written the new flags into it, and
        /// Cancel leaves it unchanged.
        /// </summary>
        public override DLNASettings ShowAdvanced(DLNASettings Current)
        {
            if( Current.CustomSettings.Contains( "M-DMD") == false)
            {
                Current.CustomSettings["M-DMD"] = MDMDPlugin.GetDefaultProperty();
            }

            AdvancedDialog dialog = new AdvancedDialog(Current);
            dialog.ShowDialog();
            return(Current);
        }

        #endregion DLNABuilderPlugin Methods
    }
}
