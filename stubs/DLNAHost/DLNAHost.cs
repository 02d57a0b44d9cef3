// Example of the code-generating host program that loads the DLNA plug-ins (the host is not in the
// repository). It does the host's part for the plug-ins and no more: builds the devices from their
// descriptions, calls each plug-in in the host's order, copies the component folders, writes the
// project text and main.c from the plug-ins' pieces, and lets PostBuild edit the generated files.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DLNABuilder;
using UPnPStackBuilder;

namespace DLNAHost
{
	public class DLNAHost
	{
		/// <summary>The prefix of a device's generated names: the short name of its device type.</summary>
		public static string GetPrefixFromDevice(Intel.UPNP.UPnPDevice device)
		{
			string[] parts = device.DeviceURN.Split(':');
			return parts.Length > 3 ? parts[3] : device.DeviceURN;
		}

		/// <summary>
		/// DLNAHost.exe savePath TargetPlatform description... [plugin.dll...] [--advanced] [--java]
		/// A description is a file path or an http URL. Without plug-in files, every plug-in
		/// assembly beside the program is loaded.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("Usage: DLNAHost.exe <savePath> <TargetPlatform> <device description>... [plugin.dll...] [--advanced] [--java]");
				return 1;
			}
			string savePath = Path.GetFullPath(args[0]);
			Directory.CreateDirectory(savePath);
			DLNASettings settings = new DLNASettings();
			settings.SavePath = savePath;
			settings.Target = (TargetPlatform)Enum.Parse(typeof(TargetPlatform), args[1]);
			ArrayList descriptions = new ArrayList(), assemblies = new ArrayList();
			bool advanced = false, java = false;
			for (int i = 2; i < args.Length; i++)
			{
				if (args[i] == "--advanced") advanced = true;
				else if (args[i] == "--java") java = true;
				else if (args[i].EndsWith(".dll")) assemblies.Add(Path.GetFullPath(args[i]));
				else descriptions.Add(args[i]);
			}
			if (assemblies.Count == 0)
				foreach (string f in new string[] { "MDMD.dll", "PowerManagement.dll", "RUIClient.dll" })
					assemblies.Add(Path.Combine(Application.StartupPath, f));

			GetDevicesHandler deviceSource = delegate
			{
				ArrayList devices = new ArrayList();
				foreach (string d in descriptions) devices.Add(Intel.UPNP.UPnPDevice.FromDescriptionURL(d));
				return (Intel.UPNP.UPnPDevice[])devices.ToArray(typeof(Intel.UPNP.UPnPDevice));
			};

			ArrayList plugins = new ArrayList();
			foreach (string file in assemblies)
				foreach (Type t in Assembly.LoadFrom(file).GetTypes())
					if (t.IsSubclassOf(typeof(DLNABuilderPlugin)) && !t.IsAbstract)
						plugins.Add(Activator.CreateInstance(t));

			ArrayList names = new ArrayList();
			foreach (DLNABuilderPlugin p in plugins)
			{
				string name, description;
				p.GetPluginInfo(out name, out description);
				names.Add(name);
				Console.WriteLine("Plug-in: " + name + " - " + description);
			}
			foreach (DLNABuilderPlugin p in plugins) p.Initialize(settings);
			if (advanced)
				foreach (DLNABuilderPlugin p in plugins) settings = p.ShowAdvanced(settings);
			foreach (DLNABuilderPlugin p in plugins)
				Console.WriteLine("Configuration files: " + string.Join(", ", p.GetDeviceBuilderConfigurationFileName()));

			ArrayList wrapped = new ArrayList();
			foreach (Intel.UPNP.UPnPDevice d in deviceSource())
				wrapped.Add(new UPnPDevice(d, typeof(DLNAHost)));
			UPnPDevice[] devices = (UPnPDevice[])wrapped.ToArray(typeof(UPnPDevice));
			settings.RootDevices = devices;
			foreach (UPnPDevice d in devices) Console.WriteLine("Device: " + d.FriendlyName + " (" + d.DeviceURN + "), prefix " + d.Prefix);
			foreach (DLNABuilderPlugin p in plugins) p.PreBuild(devices);
			foreach (UPnPDevice d in devices)
				if (d.AddEmbeddedDeviceFromConfigurationFile != null)
					Console.WriteLine("Embedded device for " + d.FriendlyName + ": " + d.AddEmbeddedDeviceFromConfigurationFile.Name);

			foreach (DLNABuilderPlugin p in plugins)
				foreach (DirectoryInfo folder in p.CopyFolder()) Copy(folder, new DirectoryInfo(Path.Combine(savePath, folder.Name)));

			ProjectIncludes includes = new ProjectIncludes(settings);
			ProjectReferences references = new ProjectReferences(settings);
			LibraryReferences libraries = new LibraryReferences(settings);
			LibraryPaths libraryPaths = new LibraryPaths(settings);
			ArrayList defines = new ArrayList();
			includes.AddIncludes(null);
			foreach (DLNABuilderPlugin p in plugins)
			{
				foreach (DirectoryInfo d in p.AdditionalFolderSearchPath()) includes.AddIncludes(d);
				foreach (DirectoryInfo d in p.ProjectReferences()) references.AddReferences(d);
				foreach (string l in p.AdditionalLibraryDependencies()) libraries.AddLibraryReference(l);
				foreach (DirectoryInfo d in p.AdditionalLibrarySearchPath()) libraryPaths.AddLibraryPath(d);
				defines.AddRange(p.PrecompilerDefines());
			}
			File.WriteAllText(Path.Combine(savePath, "Project.txt"), "INCLUDES=" + includes + "\nSOURCES=" + references
				+ "\nLIBRARIES=" + libraries + "\nLIBPATHS=" + libraryPaths
				+ "\nDEFINES=" + string.Join(" ", (string[])defines.ToArray(typeof(string))) + "\n");

			StringBuilder main = new StringBuilder("/* main.c for: " + string.Join(", ", (string[])names.ToArray(typeof(string))) + " */\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.ApplicationIncludes()) main.Append("#include \"" + s + "\"\n");
			main.Append("\nvoid *MicroStackChain;\nvoid *ILib_Pool;\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.ApplicationGlobals()) main.Append(s + "\n");
			main.Append("\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.Methods()) main.Append(s + "\n");
			main.Append("void IPAddressMonitor()\n{\n");
			foreach (DLNABuilderPlugin p in plugins)
			{
				string[] handlers;
				p.IPAddressMonitor(out handlers);
				foreach (string s in handlers) main.Append("\t" + s + "\n");
			}
			main.Append("}\n\nint main(int argc, char **argv)\n{\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.Main_VariableInit()) main.Append("\t" + s + "\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.Main_Init()) main.Append("\t" + s + "\n");
			foreach (DLNABuilderPlugin p in plugins) foreach (string s in p.Main_Shutdown()) main.Append("\t" + s + "\n");
			main.Append("\treturn 0;\n}\n");
			File.WriteAllText(Path.Combine(savePath, "main.c"), main.ToString());

			foreach (DLNABuilderPlugin p in plugins) p.PostBuild(devices, new DirectoryInfo(savePath));

			if (java)
			{
				JavaSourceCodeForm form = new JavaSourceCodeForm();
				form.ShowDialog();
				File.WriteAllText(Path.Combine(savePath, "SampleApp.java"), form.GetSampleApp());
				File.WriteAllText(Path.Combine(savePath, "SampleApplication.jpx"), form.GetProjectFile());
			}
			Console.WriteLine("Generated in " + savePath);
			return 0;
		}

		private static void Copy(DirectoryInfo from, DirectoryInfo to)
		{
			to.Create();
			foreach (FileInfo f in from.GetFiles()) f.CopyTo(Path.Combine(to.FullName, f.Name), true);
			foreach (DirectoryInfo d in from.GetDirectories()) Copy(d, new DirectoryInfo(Path.Combine(to.FullName, d.Name)));
		}
	}
}
