/*
 * Describes a remote-UI client device to DLNABuilder and supplies the C source fragments the
 * generated application needs. The fragments depend on one another: Main_VariableInit declares
 * uid, ProtocolShortName and ProtocolInfo, which the Main_Init call passes; ApplicationGlobals
 * declares RUIObject, which Main_Init assigns and the IP-address handler uses.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using DLNABuilder;

namespace RUIClient
{
	public class RUIClientPlugin: DLNABuilderPlugin
    {
        public RUIClientPlugin():base()
		{

		}

        public override void GetPluginInfo(out String Name, out String Description)
        {
            Name = "RUI Client";
            Description = "Client device for rendering remote user interfaces.";
        }
        public override String[] GetDeviceBuilderConfigurationFileName()
        {
            return (new string[] { "RUIClient.upnpsg" });
        }

        /// <summary>
        /// The copy, search-path and project-reference hooks each return the directories from
        /// Components.GetDirectories("RUI").
        /// </summary>
        public override DirectoryInfo[] CopyFolder()
        {
            return (Components.GetDirectories("RUI"));
        }
        public override DirectoryInfo[] AdditionalFolderSearchPath()
        {
            return (Components.GetDirectories("RUI"));
        }
        public override DirectoryInfo[] ProjectReferences()
        {
            return (Components.GetDirectories("RUI"));
        }
        public override String[] ApplicationIncludes()
        {
            ArrayList Includes = new ArrayList();
            Includes.Add("RUIClient_ReferenceImplementation.h");
            return ((String[])Includes.ToArray(typeof(string)));
        }
        public override void IPAddressMonitor(out String[] MethodHandler)
        {
            // The array holds exactly one handler statement, which passes the global RUIObject.
            MethodHandler = new String[1];
            MethodHandler[0] = "XRT_Reference_IPAddress_Changed(RUIObject);";
        }
        public override String[] Main_VariableInit()
        {
            ArrayList Includes = new ArrayList();
            // A new GUID is made on each call, so every generated application gets a different
            // uid.
            Includes.Add("char *uid=\"" + System.Guid.NewGuid().ToString() + "\";");
            Includes.Add("char *ProtocolShortName[1]={\"XRT2\"};");
            // Each array has one entry, matching the count 1 passed in Main_Init.
            Includes.Add("char *ProtocolInfo[1]={\"version=2.1,displayWidth=640,displayHeight=480,imageEncoding=JPEG&PNG\"};");
            return ((String[])Includes.ToArray(typeof(string)));
        }
        public override String[] ApplicationGlobals()
        {
            ArrayList Includes = new ArrayList();
            Includes.Add("void *RUIObject;");
            return ((String[])Includes.ToArray(typeof(string)));
        }
        public override String[] Main_Init()
        {
            ArrayList Includes = new ArrayList();
            // The result is stored in the RUIObject global, so later code such as the IP-address
            // handler can use it.
            Includes.Add("RUIObject = XRT_Reference_Initialize(MicroStackChain,\"RemoteUI Client\",uid,ProtocolShortName,ProtocolInfo,1,NULL);");
            return ((String[])Includes.ToArray(typeof(string)));
        }
	}
}
