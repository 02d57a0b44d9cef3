/*
 * Coordinates a Z-Wave sniffer capture session between the main window and the ZWave library
 * layers. Init builds the application layer from command-class XML, then the frame layer, the
 * manager and the device object, and it must run before any other call that uses them. Frames from
 * the device are queued to a listener worker thread. Its callback turns them into numbered
 * DataItems with gaps between frames and raises DataItemReceived. Document actions start, pause,
 * stop, open, create and save traces by detaching and reattaching transport-layer storage files
 * and by reconnecting the device at 115200 or 230400 baud. Port discovery probes every serial
 * device in two passes and waits on a countdown shared with asynchronous version callbacks.
 */
namespace ZWaveZniffer
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Utils;
    using ZWave;
    using ZWave.Enums;
    using ZWave.Layers;
    using ZWave.Layers.Session;
    using ZWave.ZnifferApplication.Data;
    using ZWave.ZnifferApplication.Enums;
    using ZWave.ZnifferApplication.Layers.Application;
    using ZWave.ZnifferApplication.Layers.Application.Devices;
    using ZWave.ZnifferApplication.Layers.Application.Operations;
    using ZWave.ZnifferApplication.Layers.Frame;
    using ZWave.Xml.Application;
    using ZWave.Xml.FrameHeader;
    using ZWaveZniffer.Enums;
    using ZWaveZniffer.WorkerThreads;

    /// <summary>
    /// Implements application logic to use in MainWindow controls.
    /// </summary>
    public class AppController
    {
        #region Fields

        /// <summary>
        /// temp storage process file prefix
        /// </summary>
        private const string workingStoragePre = "znf_data";
        /// <summary>
        /// Prefixes for the frame-layer temp file and the converted-trace temp file;
        /// GetTempFileName places both in the system temp folder.
        /// </summary>
        private const string frameLayerStoragePre = "znf_frames";
        private const string convertedStoragePre = "znf_converted";
        /// <summary>
        /// Upper bound on DataItems built per ProcessFramesReceived call; frames beyond it stay in
        /// the queue passed in.
        /// </summary>
        private const int INSERT_COUNT = 10000;

        // Reference to MainWindow logger
        private FormattedStringDelegate logger;
        
        /// <summary>
        /// Shared result list for GetCommunicationPorts and DetectCommunicationPorts; both clear
        /// and refill it and return this same instance.
        /// </summary>
        private List<CommunicationPort> ports = new List<CommunicationPort>();
		/// <summary>
		/// Guards the ports entries while version callbacks append version text to them.
		/// </summary>
		private object portsLocker = new object();
		/// <summary>
		/// Set by CompleteTask when taskCount reaches zero, which releases the waits in
		/// DetectCommunicationPorts.
		/// </summary>
		private AutoResetEvent waitHandlePorts = new AutoResetEvent(false);
		/// <summary>
		/// Maps a port name to its probe session; filled in the first detection pass, reused in the
		/// second and closed at the end.
		/// </summary>
		private Dictionary<string, SessionClient> clients = new Dictionary<string, SessionClient>();	
        /// <summary>
        /// Port used by the last StartZniffer call; a different port forces the API version back to
        /// Unknown.
        /// </summary>
        private string previousPort = "";
        private DateTime lastCheck = DateTime.MinValue;
        private int mbytes = 1048576;
        /// <summary>
        /// When false, StartZniffer returns false without touching the device.
        /// </summary>
        private bool mEnoughFreeSpace = true;

		/// <summary>
        /// frames parsing counter
        /// </summary>
        private volatile int taskCount;

        private string saveAsFileName;

        /// <summary>
        /// Save-as output stream and its writer, opened by AppDocument_SavedDataItemsBegin and
        /// closed by AppDocument_SavedDataItemsEnd.
        /// </summary>
        private FileStream saveAsFileStream;

        private BinaryWriter saveAsWriter;

        private static FormattedStringDelegate logger1;

        #endregion

        #region Properties

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private ZWaveManager ZWaveManager { get; set; }
        
        /// <summary>
        /// Built in Init from the first command-class XML found; it supplies header parsing, frame
        /// definitions and the version-detection operations.
        /// </summary>
        private ApplicationLayer ApplicationLayer { get; set; }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private FrameLayer FrameLayer { get; set; }

        /// <summary>
        /// Gets defines if opened or created document is default
        /// </summary>
        private AppDocumentSources AppDocumentSource { get; set; }

        /// <summary>
        /// Device object created by the application layer in Init; its DataFrameReceived event
        /// feeds the listener thread.
        /// </summary>
        private Zniffer Zniffer { get; set; }

        /// <summary>
        /// Gets file path for default tempory storage
        /// </summary>
        public string DefaultStoragePath { get; set; }
        
        /// <summary>
        /// Gets file path for created storage
        /// </summary>
        public string CreateNewStoragePath { get; set; }
        /// <summary>
        /// Temp file that receives traces rewritten by the external converter in
        /// AppDocument_OpenCallback; it is deleted before each open and in Finalize.
        /// </summary>
        public string ConvertedStoragePath { get; set; }
        
        /// <summary>
        /// Gets file path for openned storage
        /// </summary>
        public string OpenedStoragePath { get; set; }

        /// <summary>
        /// temp storage file for frame layer
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private string FrameLayerTmpStorageFile { get; set; }

        #endregion
        
        #region Events

        
        /// <summary>
        /// DataItem received event is fired when frames are parsed
        /// and stored in storage. DataItem contains frame information 
        /// required for displaying.
        /// </summary>
        public event Action<List<DataItem>, int> DataItemReceived;

        /// <summary>
        /// Raised with the new storage header when the transport layer reports that its file data
        /// source was reset; line numbering restarts first.
        /// </summary>
        public event Action<StorageHeader> SourceFileReseted;

        /// <summary>
        /// Forwards open-file progress from the transport layer; AppDocument_OpenCallback also
        /// raises it with 100 when the caller picks no range.
        /// </summary>
        public event Action<byte> OpenFileProgressChanged;
        
        public event Action NotEnoughDiskSpace;

        #endregion
        
        #region Public methods

        /// <summary>
        /// Creates and starts the listener worker thread on the first call; later calls do nothing
        /// while the thread field is set.
        /// </summary>
        public void StartListeners()
        {
            if (this.listenerWorker == null)
            {
                this.listenerWorker = new Thread(delegate()
                    {
                        // ListenerWorkerThread.Action receives ProcessFramesReceived as the
                        // callback that consumes the frames queued by Zniffer_DataFrameReceived.
                        ListenerWorkerThread.Action(this.ProcessFramesReceived);
                    });

                // Background thread, so it does not keep the process running at exit.
                this.listenerWorker.IsBackground = true;
                this.listenerWorker.Name = "ListenerWorkerThread";
                this.listenerWorker.Priority = ThreadPriority.AboveNormal;

                this.listenerWorker.Start();
            }
        }

        public void ResumeListener()
        {
            ListenerWorkerThread.Resume();
        }

        /// <summary>
        /// Clearing isBeaming means a wake-up beam cut off by a pause does not emit its closing
        /// beam item when frames resume.
        /// </summary>
        public void PauseListener()
        {
            ListenerWorkerThread.Pause();
            this.isBeaming = false;
        }

        /// <summary>
        /// Converts queued frames into DataItems and raises DataItemReceived once with the batch
        /// and its total payload bytes, even when the batch is empty. Beam state and
        /// previousDataFrame live in fields, so a beam or a gap can span calls.
        /// </summary>
        private void ProcessFramesReceived(Queue<DataFrame> frames)
        {
            var dataItems = new List<DataItem>(INSERT_COUNT);
            int bytes = 0;

            // Beam frames with a counter above one add no item, so one call can consume more
            // frames than INSERT_COUNT.
            while (frames.Count > 0 && dataItems.Count < INSERT_COUNT)
            {
                var df = frames.Dequeue();

                // Payload bytes of every dequeued frame are counted, including beam frames that
                // produce no item.
                bytes += df.PayloadLength;

                // pre-process beaming dataframe
                if (df.WakeUpBeamCounter > 0)
                {
                    // Every beam frame overwrites lastBeamingDataFrame, so only the final frame of
                    // a beam is reported when the beam ends.
                    this.lastBeamingDataFrame = df;
                    this.isBeaming = true;
                }

                int delta = 0;

                if (df.WakeUpBeamCounter == 0)
                {
                    DataItem itemBeaming;

                    if (this.isBeaming)
                    {
                        // last beaming item
                        delta = CalculateDelta(this.lastBeamingDataFrame, this.firstBeamingDataFrame);
                        // The closing beam item carries the time from the first to the last beam
                        // frame. For example, with no hardware stamps, a first beam at
                        // 10:00:00.000 and a last beam at 10:00:01.250 give 1250.
                        itemBeaming = this.CreateDataItem(this.lastBeamingDataFrame, delta);
                        dataItems.Add(itemBeaming);
                        
                        this.isBeaming = false;
                    }

                    {
                        // The gap for a normal frame is measured against previousDataFrame, which
                        // is the last beam frame when a beam has just ended.
                        delta = CalculateDelta(df, this.previousDataFrame);
                        var item = this.CreateDataItem(df, delta);

                        // Simple data frame
                        dataItems.Add(item);
                    }
                }
                else if (df.WakeUpBeamCounter == 1)
                {
                    // first beaming item
                    this.firstBeamingDataFrame = df;
                    // A first beam frame is reported at once with its gap from the preceding
                    // frame; later beam frames only update lastBeamingDataFrame.
                    delta = CalculateDelta(df, this.previousDataFrame);
                    var item = this.CreateDataItem(df, delta);
                    
                    dataItems.Add(item);
                }

                // Updated for every frame, beam frames included, so the next gap always starts
                // from the frame just processed.
                this.previousDataFrame = df;
            }

            if (this.DataItemReceived != null)
            {
                this.DataItemReceived(dataItems, bytes);
            }
        }

        /// <summary>
        /// Returns the milliseconds between two frames, or 0 if either frame is null or the result
        /// is negative. The host clock gives a first estimate. When both frames carry a nonzero
        /// 16-bit device timestamp, that estimate only decides how many 65535 wraps lie between
        /// them.
        /// </summary>
        private int CalculateDelta(DataFrame currDataFrame, DataFrame prevDataFrame)
        {
            int delta = 0;

            if (prevDataFrame != null && currDataFrame != null)
            {
                delta = (int)(currDataFrame.SystemTimeStamp - prevDataFrame.SystemTimeStamp).TotalMilliseconds;

                if (currDataFrame.TimeStamp != 0 && prevDataFrame.TimeStamp != 0)
                {
                    int d = 0;

                    // Example: prev.TimeStamp 65000, curr.TimeStamp 200 and a host gap of 800 ms.
                    // Then 800 + 65000 = 65800 exceeds 65535, so d = 1 and delta = 65535 + 200 -
                    // 65000 = 735.
                    if (delta + prevDataFrame.TimeStamp > 65535)
                    {
                        d = (delta + prevDataFrame.TimeStamp) / 65535;
                    }

                    // Without a wrap, for example prev 1000, curr 1500 and a host gap of 480, d
                    // stays 0 and delta = 500.
                    delta = (65535 * d) + currDataFrame.TimeStamp - prevDataFrame.TimeStamp;
                }
            }

            // A negative result, such as a current stamp below the previous one with d = 0, is
            // reported as 0.
            if (delta < 0)
            {
                delta = 0;
            }

            return delta;
        }

        #endregion
        
        /// <summary>
        /// Controller for Document/Views
        /// </summary>
        /// <param name="logCallback">Logger delegate</param>
        public AppController(ZWave.FormattedStringDelegate logCallback)
        {
            this.logger = logCallback;

            // A null logger is replaced with a no-op, so later logger calls need no null checks.
            if (this.logger == null)
            {
                this.logger = delegate { };
            }

            this.logger("AC created");
			
            // The converter path is read from the 32-bit registry view first, then from the native
            // view. The full path is the Path value followed by the File value, so Path must end
            // with a separator.
            var subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Pridevex\\File Converter");
            if (subKey != null)
            {
                this.Converter = subKey.GetValue("Path").ToString() + subKey.GetValue("File").ToString();
                this.logger("found @ WOW5432Node: {0}", this.Converter);
            }
            else
            {
                subKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Pridevex\\File Converter");
                if (subKey != null)
                {
                    this.Converter = subKey.GetValue("Path").ToString() + subKey.GetValue("File").ToString();
                    this.logger("found: {0}", this.Converter);
                }
            }

            if (this.Converter == null)
            {
                // Used when neither key exists: a path relative to the application base directory.
                // AppDocument_OpenCallback throws if no file is there when conversion is needed.
                this.Converter = System.AppDomain.CurrentDomain.BaseDirectory + @"..\..\..\FileConverter\bin\Debug\FileConverter.exe";
                this.logger("from Debug: {0}", this.Converter);
            }
        }
        

        /// <summary>
        /// Initialize controller variables and attach file storage for temporary frame records.
        /// </summary>
        public void Init()
        {
            Tools.StartHighPrecisionTimer();

            this.logger("AC: tools timer prepared");

            // init
            this.DefaultStoragePath = GetTempFileName(workingStoragePre, ".zlf", 0);
            // Both capture storage and converted storage use counter 0, which gives names like
            // znf_data.zlf in the temp folder, or a numbered variant when the plain file cannot be
            // deleted.
            this.ConvertedStoragePath = GetTempFileName(convertedStoragePre, ".zlf", 0);
            this.logger("AC: storage file requested (init)");

            // Frame definitions come from the per-user application data folder or from a path
            // relative to the working directory; the command-class file found below decides which
            // is used.
            string xmlframepath1 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BraviZo\Z-Wave Zniffer\FrameDefinition.xml");
            string xmlframepath2 = Path.GetFullPath(@"..\..\..\..\..\Libraries\ZWaveDll\XmlFiles\FrameDefinition.xml");

            string xmlcmdclspath1 = Path.GetFullPath(@"..\..\..\..\..\Libraries\ZWaveDll\XmlFiles\ZWave_system_cmd_classes.xml");

            string xmlcmdclspath2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BraviZo\Z-Wave Zniffer\ZWave_system_cmd_classes.xml");
            string xmlcmdclspath3 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BraviZo\Z-Wave Zniffer\ZWave_custom_cmd_classes.xml");

            // The first command-class file that exists wins. The relative system file pairs with
            // the relative frame definition, and the two application data files pair with the
            // application data frame definition. If none exists, Init throws and nothing after
            // this point is built.
            if (File.Exists(xmlcmdclspath1))
            {
                this.ApplicationLayer = new ApplicationLayer(xmlframepath2, xmlcmdclspath1);
            }
            else if (File.Exists(xmlcmdclspath2))
            {
                this.ApplicationLayer = new ApplicationLayer(xmlframepath1, xmlcmdclspath2);
            }
            else if (File.Exists(xmlcmdclspath3))
            {
                this.ApplicationLayer = new ApplicationLayer(xmlframepath1, xmlcmdclspath3);
            }
            else
            {
                throw new ApplicationException(xmlcmdclspath3 + " not found");
            }
            this.logger("AC: ApplicationLayer created");

            this.FrameLayer = new FrameLayer();
            this.logger("AC: FrameLayer created");
            
            this.FrameLayerTmpStorageFile = GetTempFileName(frameLayerStoragePre, ".tmp", 0);
            this.logger("AC: temp file attached (init)");

            // The manager needs both layers, so it is built after them; its transport events are
            // subscribed before any storage or device use.
            this.ZWaveManager = new ZWaveManager(this.FrameLayer, this.ApplicationLayer, this.logger);
            this.ZWaveManager.TransportLayer.FileDataSourceReseted += this.FileDataSourceReseted;
            this.ZWaveManager.TransportLayer.OpenFileProgressChanged += this.ZWaveManager_OpenFileProgressChanged;
            this.logger("AC: ZWaveManager created");

            this.Zniffer = this.ApplicationLayer.CreateZniffer();
            this.logger("AC: Zniffer created");
            this.Zniffer.DataFrameReceived += this.Zniffer_DataFrameReceived;

            // ProcessFramesReceived runs only on the thread that StartListeners creates, so that
            // call is needed too before captured frames become DataItems.
            this.Zniffer.AddListener();
            this.logger("AC: Listener added");

            this.logger("AC initialized");
        }

        /// <summary>
        /// Relays transport-layer open progress to OpenFileProgressChanged when it has subscribers.
        /// </summary>
        void ZWaveManager_OpenFileProgressChanged(byte value)
        {
            if (this.OpenFileProgressChanged != null)
            {
                this.OpenFileProgressChanged(value);
            }
        }

        #region MainWindow Doc/View acctions

        /// <summary>
        /// Returns the header filters of the loaded frame definition, or null when no definition is
        /// loaded.
        /// </summary>
        public IList<HeaderFilter> AppDocument_HeaderFiltersRequested()
        {
            IList<HeaderFilter> filters = null;
            if (this.ApplicationLayer.XmlDataManager.FrameDefinition != null)
            {
                filters = this.ApplicationLayer.XmlDataManager.FrameDefinition.HeaderFilter;
            }

            return filters;
        }

        /// <summary>
        /// Finds the stored chunk nearest before a relative position in a trace file. The ratio
        /// pos/total picks a byte offset. That offset is clamped to just after the file header and
        /// then moved back one byte at a time until a valid chunk parses. Returns null when pos
        /// exceeds total or when no valid chunk is found.
        /// </summary>
        public DataChunk AppDocument_GetTimestampRequested(FileInfo fileInfo, double pos, double total)
        {
            DataChunk chunk = null;

            if (pos <= total)
            {
                // Example: a 1,000,000-byte file with pos 25 and total 100 gives offset 250000.
                long possition = (long)((fileInfo.Length * pos) / total);
                if (possition < StorageHeader.STORAGE_HEADER_SIZE)
                {
                    possition = StorageHeader.STORAGE_HEADER_SIZE;
                }

                bool fake = false;
                using (BinaryReader rr = new BinaryReader(fileInfo.OpenRead()))
                {
                    // The backward byte scan finds a chunk boundary, because the computed offset
                    // can land inside a chunk.
                    for (; possition >= StorageHeader.STORAGE_HEADER_SIZE; possition--)
                    {
                        rr.BaseStream.Position = possition;
                        var dc = DataChunk.ReadDataChunk(ref fake, rr);
                        if (dc != null && dc.IsValid)
                        {
                            chunk = dc;
                            break;
                        }
                    }

                    rr.Close();
                }
            }

            return chunk;
        }

        private void FileDataSourceReseted(byte sessionId, StorageHeader header)
        {
            // Line numbers restart at 1 for items produced from the reset source.
            this.LineNo = 0;
            
            if (this.SourceFileReseted != null)
            {
                this.SourceFileReseted(header);
            }
        }

        public void AppDocument_OnCommandClassesXmlReload()
        {
            this.ApplicationLayer.LoadCommandClassesXml();
        }

        public string GetStorageComment()
        {
            return this.ZWaveManager.TransportLayer.GetStorageComment();
        }

        /// <summary>
        /// Builds a temp-folder path and deletes any file already there. If the delete fails with
        /// IOException, the next counter is tried: znf_data.zlf, then znf_data001.zlf,
        /// znf_data002.zlf, and reaching 999 throws. Path.GetTempPath ends with a separator, so
        /// plain concatenation gives a valid path.
        /// </summary>
        private string GetTempFileName(string pre, string ext, int counter)
        {
            string tmpFileName = string.Format("{0}{1}{2}", Path.GetTempPath(), pre, ext);

            if (counter > 0 && counter < 999)
            {
                // The counter is formatted with three digits and placed between prefix and
                // extension; prefix znf_frames with counter 7 gives znf_frames007.tmp.
                tmpFileName = string.Format("{0}{1}{3}{2}", Path.GetTempPath(), pre, ext, counter.ToString("000"));
            }
            else if (counter >= 999)
            {
                throw new ApplicationException("Too many temp files in " + Path.GetTempPath());
            }

            if (File.Exists(tmpFileName))
            {
                try
                {
                    File.Delete(tmpFileName);
                }
                catch (IOException)
                {
                    tmpFileName = this.GetTempFileName(pre, ext, counter += 1);
                }
            }

            return tmpFileName;
        }
        
        /// <summary>
        /// Stores the payload in DataStore, whose three returned indexes travel with the item, and
        /// then classifies the frame. Each call uses the next LineNo, so the first item after a
        /// reset is numbered 1.
        /// </summary>
        private DataItem CreateDataItem(DataFrame frame, int delta)
        {
            DataItem item = DataItem.Empty;

            Header header = null;
            int cpidx;
            int eoidx;
            int coidx;

            DataStore.Add(frame.Payload, out cpidx, out eoidx, out coidx);

            if (frame.WakeUpBeamCounter == 0)
            {
                // Header parsing uses speed index 2 for any Speed above 1 and 1 otherwise; Speed 0
                // or 1 gives 1, and Speed 2 gives 2.
                byte speedIndex = (byte)(frame.Speed > 1 ? 2 : 1);
				bool isValid = ApplicationLayer.XmlDataManager.ParseHeaderWithCrc(frame.Payload, speedIndex, frame.Frequency, out header);

                // A CRC failure is tagged H_CRC_FALSE, a parsed header by its definition key, and
                // a valid frame with no matching header H_UNKNOWN. AppDocument_HeaderObjectNeeded
                // later resolves only the key case.
                if (!isValid)
                {
                    item = new DataItem(++this.LineNo, frame.SystemTimeStamp, 0, frame.Frequency, frame.Speed, frame.RSSI, frame.Channel, frame.TimeStamp, delta, 0, HeaderStore.H_CRC_FALSE, cpidx, eoidx, coidx);
                }
                else if (header != null)
                {
                    item = new DataItem(++this.LineNo, frame.SystemTimeStamp, 0, frame.Frequency, frame.Speed, frame.RSSI, frame.Channel, frame.TimeStamp, delta, 0, header.Key, cpidx, eoidx, coidx);
                }
                else
                {
                    item = new DataItem(++this.LineNo, frame.SystemTimeStamp, 0, frame.Frequency, frame.Speed, frame.RSSI, frame.Channel, frame.TimeStamp, delta, 0, HeaderStore.H_UNKNOWN, cpidx, eoidx, coidx);
                }
            }
            else
            {
                // Beam frames skip header parsing and keep their beam counter in the item under
                // H_WAKEUP.
                item = new DataItem(++this.LineNo, frame.SystemTimeStamp, 0, frame.Frequency, frame.Speed, frame.RSSI, frame.Channel, frame.TimeStamp, delta, frame.WakeUpBeamCounter, HeaderStore.H_WAKEUP, cpidx, eoidx, coidx);
            }

            return item;
        }
        
        /// <summary>
        /// Rebuilds the decoded header fields of a stored item on demand. The three special header
        /// types, and keys absent from the frame definition, give null.
        /// </summary>
        internal HeaderValue AppDocument_HeaderObjectNeeded(DataItem di)
        {
            HeaderValue hv = null;

            if (di.HeaderType != HeaderStore.H_CRC_FALSE && di.HeaderType != HeaderStore.H_WAKEUP && di.HeaderType != HeaderStore.H_UNKNOWN)
            {
                var header = this.ApplicationLayer.XmlDataManager.FrameDefinition.Header.FirstOrDefault(x => x.Key == di.HeaderType);
                if (header != null)
                {
                    // Parameter text values are resolved after ProcessParameters has filled
                    // ParamValues.
                    hv = HeaderValue.CreateHeaderValue(di.DataBuffer, header);
                    hv.ProcessParameters();
                    this.ApplicationLayer.XmlDataManager.ProcessParametersTextValue(hv.ParamValues);
                }
            }

            return hv;
        }

        public void AppDocument_TraceCommentChanged(string comment)
        {
            this.ZWaveManager.TransportLayer.SetStorageComment(comment);
        }

        /// <summary>
        /// Parses application-level command classes from a payload. Any exception is logged and
        /// swallowed, so callers get whatever ccValues holds, possibly null.
        /// </summary>
        public CommandClassValue[] AppDocument_CommandClassesNeeded(byte[] payload)
        {
            CommandClassValue[] ccValues = null;
            try
            {
                this.ApplicationLayer.XmlDataManager.ParseApplicationObject(payload, out ccValues);
            }
            catch (Exception ex)
            {
                logger(ex.Message);
                Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
            }

            return ccValues;
        }
		
		#region Comm port handling and setup
        #region Select port

        /// <summary>
        /// Reconnects the device to the chosen serial port and reattaches capture storage with
        /// true: the created-new file if one was set, otherwise the default temp file. The API
        /// version is reset so the next start detects it again.
        /// </summary>
        bool AppDocument_CommunicationPortChanged(CommunicationPort arg)
        { 
            this.Zniffer.Connect(new SerialPortDataSource() { SourceName = arg.Name});

            if (this.CreateNewStoragePath != null)
            {
                this.ZWaveManager.TransportLayer.DetachStorage();
                this.ZWaveManager.TransportLayer.AttachStorage(this.CreateNewStoragePath, true);
            }
            else
            {
                this.ZWaveManager.TransportLayer.DetachStorage();
                this.ZWaveManager.TransportLayer.AttachStorage(this.DefaultStoragePath, true);
            }
            
            this.Zniffer.ApiVersion = ZnifferApiVersion.Unknown;

            return true;
        }

        /// <summary>
        /// Restarts capture on a new frequency. After the frequency is set, a 1.1.2 device has its
        /// version detected again and a 2.0 device has its frequency list refreshed; other versions
        /// just restart.
        /// </summary>
        public bool AppDocument_RadioFrequencyChanged(RadioFrequency arg)
        {
            this.Zniffer.Stop();
            this.Zniffer.SetFrequency(arg.Code);
            
            if (this.Zniffer.ApiVersion == ZnifferApiVersion._1_1_2)
            {
                this.Zniffer.DetectVersion();
            }
            else if (this.Zniffer.ApiVersion == ZnifferApiVersion._2_0)
            {
                this.Zniffer.GetFrequencies();
            }

            this.Zniffer.Start();
            return true;
        }
        #endregion

        /// <summary>
        /// Lists device names without probing them; the returned list is the shared ports field, so
        /// a later call or detection replaces its contents.
        /// </summary>
        public IList<CommunicationPort> GetCommunicationPorts()
        {
            this.ports.Clear();

            foreach (string portName in this.ZWaveManager.TransportLayer.GetDeviceNames())
            {
                CommunicationPort port = new CommunicationPort(portName);
                this.ports.Add(port);
            }

            return ports;
        }

        /// <summary>
        /// Probes every serial device for its sniffer firmware version and adds the result, or " -
        /// busy", to each port's Text. Each port gets a session and two version requests at 115200
        /// baud. The method blocks up to 10 seconds for the callbacks, repeats at 230400 baud, then
        /// disconnects and closes every session.
        /// </summary>
        public IList<CommunicationPort> DetectCommunicationPorts()
        {
            this.ports.Clear();
            this.taskCount = 0;
            this.clients.Clear();

            // Two outstanding shares per device, one for the 4.x request and one for the 3.x
            // request. With three devices, taskCount starts at 6, and waitHandlePorts is set when
            // the sixth share completes.
            Interlocked.Exchange(ref this.taskCount, this.ZWaveManager.TransportLayer.GetDeviceNames().Count * 2);

            foreach (string portName in this.ZWaveManager.TransportLayer.GetDeviceNames())
            {
				CommunicationPort port = new CommunicationPort(portName);
                var session = this.ZWaveManager.SessionLayer.OpenSession();
				this.clients.Add(port.Name, session);
                // Version operations are queued only when Connect returns Done; each reports to
                // DetectVersionCallback.
                var status = this.ZWaveManager.TransportLayer.Connect(session.SessionId, new SerialPortDataSource() { SourceName = port.Name, BaudRate = BaudRates.Baud_115200 });
                if (status == CommunicationStatuses.Done)
                {
                    this.ApplicationLayer.DetectVersion4x(session, this.DetectVersionCallback);
                    this.ApplicationLayer.DetectVersion3x(session, this.DetectVersionCallback);
                }
                else
                {
                    // A port that cannot be opened completes both of its shares at once, so the
                    // countdown can still reach zero.
                    CompleteTask();
                    CompleteTask();
                    port.Text = string.Format("{0} - busy", port.Text);
                }

				this.ports.Add(port);
            }

            // Waits until all shares complete or 10 seconds pass; a timeout and a completed
            // countdown are treated the same.
            this.waitHandlePorts.WaitOne(10000, true);

            // The second pass repeats the probe at 230400 baud. The count is reset to twice the
            // port count, since each connected port triggers two callbacks.
            Interlocked.Exchange(ref this.taskCount, this.ports.Count * 2);
            // The second pass reuses the sessions kept in clients, keyed by port name.
            foreach (var port in this.ports)
            {
                var status = this.ZWaveManager.TransportLayer.Connect(this.clients[port.Name].SessionId, new SerialPortDataSource() { SourceName = port.Name, BaudRate = BaudRates.Baud_230400 });
                if (status == CommunicationStatuses.Done)
                {
                    this.ApplicationLayer.DetectVersion4x(this.clients[port.Name], this.DetectVersionCallback);
                    this.ApplicationLayer.DetectVersion3x(this.clients[port.Name], this.DetectVersionCallback);
                }
                else
                {
                    CompleteTask();
                    CompleteTask();
                }
            }

            this.waitHandlePorts.WaitOne(10000, true);

            // Sessions stay open across both baud-rate passes and are released only here.
            foreach (var pair in this.clients)
            {
                this.ZWaveManager.TransportLayer.Connect(pair.Value.SessionId, null);
                this.ZWaveManager.SessionLayer.CloseSession(pair.Value.SessionId);
            }
            
			return this.ports;
        }
		
		/// <summary>
		/// Handles either version operation. When the operation completed, the port whose name
		/// matches the device name of the operation's session gets the version appended. Every call
		/// completes one share, whether the operation completed or not and whatever its type.
		/// </summary>
		private void DetectVersionCallback(OperationBase operation)
        {
            if (operation is GetVersion4xOperation)
            {
                var ver4x = (GetVersion4xOperation)operation;
                if (ver4x.IsCompleted)
                {
                    lock (this.portsLocker)
                    {
                        foreach (var port in this.ports)
                        {
                            if (port.Name == this.ZWaveManager.TransportLayer.GetDeviceName(operation.SessionId))
                            {
                                // Example: Text COM3, ChipType 5, ChipVersion 0, SnifferVersion 2
                                // and SnifferRevision 7 give "COM3 - ver 2.07 @ ZW0500".
                                port.Text = string.Format("{0} - ver {3}.{4} @ ZW{1}{2}", port.Text, ver4x.ChipType.ToString("00"), ver4x.ChipVersion.ToString("00"), ver4x.SnifferVersion.ToString(), ver4x.SnifferRevision.ToString("00"));
                            }
                        }
                    }
                }
            }
            else if (operation is GetDeviceInfo3xOperation)
            {
                var ver3x = (GetDeviceInfo3xOperation)operation;
                if (ver3x.IsCompleted)
                {
                    lock (this.portsLocker)
                    {
                        foreach (var port in this.ports)
                        {
                            if (port.Name == this.ZWaveManager.TransportLayer.GetDeviceName(operation.SessionId))
                            {
                                // Same text format as the 4.x branch, filled from the 3.x device
                                // info.
                                port.Text = string.Format("{0} - ver {3}.{4} @ ZW{1}{2}", port.Text, ver3x.ChipType.ToString("00"), ver3x.ChipVersion.ToString("00"), ver3x.SnifferVersion.ToString(), ver3x.SnifferRevision.ToString("00"));
                            }
                        }
                    }
                }
            }
            

            CompleteTask();
        }

        private void CompleteTask()
        {
            // The last outstanding probe share, answered or failed, wakes the thread waiting in
            // DetectCommunicationPorts.
            if (Interlocked.Decrement(ref this.taskCount) == 0)
            {
                this.waitHandlePorts.Set();
            }
        }
		#endregion

        #region Stop/Pause/Resume

        /// <summary>
        /// Stops capture and drops the device connection; storage stays attached.
        /// </summary>
        public bool AppDocument_Stopped()
        {
            this.Zniffer.Stop();
            this.Zniffer.Connect(null);
            return true;
        }

        /// <summary>
        /// Shuts down for exit: stops and disconnects the device, detaches storage, then deletes
        /// the three temp files. A failed delete is only written to debug diagnostics, so the
        /// method still returns true.
        /// </summary>
        public bool Finalize()
        {
            this.Zniffer.Stop();
            this.Zniffer.Connect(null);
			
            this.ZWaveManager.TransportLayer.DetachStorage();
                        
            // deleting temp file
            if (File.Exists(this.DefaultStoragePath))
            {
                try
                {
                    File.Delete(this.DefaultStoragePath);
                }
                catch (Exception ex)
                {
                    Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
                }
            }
            
            if (File.Exists(this.FrameLayerTmpStorageFile))
            {
                try
                {
                    File.Delete(this.FrameLayerTmpStorageFile);
                }
                catch (Exception ex)
                {
                    Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
                }
            }

            if (File.Exists(this.ConvertedStoragePath))
            {
                try
                {
                    File.Delete(this.ConvertedStoragePath);
                }
                catch (Exception ex)
                {
                    Tools._writeDebugDiagnosticExceptionMessage(ex.Message);
                }
            }

            return true;
        }

        /// <summary>
        /// Starts or resumes capture on a port and returns the storage path in use, or null if the
        /// device could not be started. A fresh start always records into the default temp file,
        /// attached with true, and resets line numbers. A resume reattaches the created-new or
        /// default file with false.
        /// </summary>
        public string AppDocument_Started(string port, bool isPaused)
        {
            string path = null;
            if (!isPaused)
            {
                this.LineNo = 0;

                this.AppDocumentSource = AppDocumentSources.Default;
                this.ZWaveManager.TransportLayer.DetachStorage();
                this.ZWaveManager.TransportLayer.AttachStorage(this.DefaultStoragePath, true);
                path = this.DefaultStoragePath;
            }
            else
            {
                if (this.AppDocumentSource == AppDocumentSources.CreatedNew)
                {
                    this.ZWaveManager.TransportLayer.DetachStorage();
                    this.ZWaveManager.TransportLayer.AttachStorage(this.CreateNewStoragePath, false);
                    path = this.CreateNewStoragePath;                    
                }
                else
                {
                    this.ZWaveManager.TransportLayer.DetachStorage();
                    this.ZWaveManager.TransportLayer.AttachStorage(this.DefaultStoragePath, false);
                    path = this.DefaultStoragePath;
                }
            }

            // Clearing previousDataFrame gives the first item after a start a gap of 0.
            this.previousDataFrame = null;            

            if (!this.StartZniffer(port))
            {
                path = null;
            }
            
            return path;
        }

        /// <summary>
        /// Connects to the device, detects its API version and starts capture; returns whether a
        /// version was detected. Detection is tried at 115200 baud, then at 230400 if that fails.
        /// </summary>
        public bool StartZniffer(string port)
        {
            if (!this.mEnoughFreeSpace)
            {
                return false;
            }

            logger("AC: StartZniffer begin");

            if (port == null)
            {
                return false;
            }

            bool isVersionDetected = false;
            bool isSecondTryConnect = false;
            
            // Frequency and frequency list are cleared before each start; GetRadioFrequencies
            // reads them afterwards.
            this.Zniffer.Frequency = 0;
            this.Zniffer.Frequencies = null;

            if (port != this.previousPort)
            {
                this.Zniffer.ApiVersion = ZnifferApiVersion.Unknown;
            }

            this.previousPort = port;

            if (this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_115200 }) == CommunicationStatuses.Done)
            {
                isVersionDetected = this.Zniffer.DetectVersion();
                logger("AC: versionDetected=" + isVersionDetected);
            }

            if (!isVersionDetected)
            {
                if (this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_230400 }) == CommunicationStatuses.Done)
                {
                    isSecondTryConnect = true;
                    isVersionDetected = this.Zniffer.DetectVersion();
                    logger("AC: versionDetected=" + isVersionDetected);
                }
            }
            
            if (isVersionDetected)
            {
                // A 2.0 device found at 115200 is moved to 230400 in steps: a trial connect at
                // 230400, a reconnect at 115200, a baud-rate command, a 500 ms pause, then the
                // final connect at 230400. If the command is refused it stays on 115200, and if
                // the trial connect fails it reconnects at 115200.
                if (this.Zniffer.ApiVersion == ZnifferApiVersion._2_0)
                {
                    if (!isSecondTryConnect)
                    {
                        if (this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_230400 }) == CommunicationStatuses.Done)
                        {
                            if (this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_115200 }) == CommunicationStatuses.Done)
                            {
                                if (this.Zniffer.SetBaudRate(BaudRates.Baud_230400))
                                {
                                    logger("AC: Zniffer.SetBaudRate 230k");
                                    Thread.Sleep(500);
                                    this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_230400 });
                                }
                                else
                                {
                                    logger("AC: Zniffer.SetBaudRate 230k failed");
                                    this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_115200 });
                                }
                            }
                        }
                        else
                        {
                            this.Zniffer.Connect(new SerialPortDataSource() { SourceName = port, BaudRate = BaudRates.Baud_115200 });
                        }
                    }

                    // GetFrequencies is called here only for 2.0 devices, after the baud-rate
                    // steps above.
                    this.Zniffer.GetFrequencies();
                    logger("AC: Zniffer.GetFrequencies");
                }

                this.Zniffer.Start();
                
                logger("AC: Zniffer.Start");
            }

            logger("AC: StartZniffer end");
            logger("AC: UpdateRadioFrequencies");

            return isVersionDetected;
        }

        /// <summary>
        /// Intersects the frame definition's radio frequencies with the codes the device reported,
        /// keeping definition order. current is the definition whose code equals Zniffer.Frequency,
        /// even when it is not in the returned list. With no reported codes the list is empty.
        /// </summary>
        public List<RadioFrequency> GetRadioFrequencies(out RadioFrequency current)
        {
            var frequencies = new List<RadioFrequency>();
            current = null;
            foreach (var value in this.ApplicationLayer.XmlDataManager.FrameDefinition.RadioFrequency)
            {
                if (value.Code == this.Zniffer.Frequency)
                {
                    current = value;
                }

                if (this.Zniffer.Frequencies != null)
                {
                    foreach (var freg in this.Zniffer.Frequencies)
                    {
                        if (value.Code == freg)
                        {
                            frequencies.Add(value);
                            break;
                        }
                    }
                }
            }

            return frequencies;
        }

        /// <summary>
        /// Copies the active storage file, chosen by AppDocumentSource, to the target path and
        /// overwrites any file there. Nothing is copied when the target is already the active file,
        /// and the method always returns true.
        /// </summary>
        public bool AppDocument_Saved(string arg)
        {
            if (this.AppDocumentSource == AppDocumentSources.CreatedNew)
            {
                if (this.CreateNewStoragePath != arg)
                {
                    File.Copy(this.CreateNewStoragePath, arg, true);
                }
            }
            else if (this.AppDocumentSource == AppDocumentSources.Default)
            {
                if (this.DefaultStoragePath != arg)
                {
                    File.Copy(this.DefaultStoragePath, arg, true);
                }
            }
            else if (this.AppDocumentSource == AppDocumentSources.Opened)
            {
                if (this.OpenedStoragePath != arg)
                {
                    File.Copy(this.OpenedStoragePath, arg, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Ends a save-as run; it needs a prior AppDocument_SavedDataItemsBegin.
        /// </summary>
        public void AppDocument_SavedDataItemsEnd()
        {
            this.saveAsWriter.Close();
            this.saveAsFileStream.Dispose();
        }
        
        /// <summary>
        /// Writes one item as a converter-style record, wrapped in a DataChunk stamped with the
        /// item's creation time. It must be called between Begin and End.
        /// </summary>
        public void AppDocument_SavedDataItem(DataItem item)
        {
            var buff = new List<byte>();

            // DataBuffer
            // Preamble
            // byte start is always 0x21 (1 x byte) -- always added by file converter
            // byte type (0x00 SOF / 0x01 ACK / 0x06 NAK / 0x18 CAN) (1 x byte) -- always added by file converter
            buff.Add(0x21);
            buff.Add(0x01);
            // byte snif timer (2 x byte)
            byte st1 = (byte)(item.Systime >> 8);
            // The timer is written big-endian from the low 16 bits of Systime; 0x1234 gives 0x12
            // then 0x34.
            byte st2 = (byte)(item.Systime);
            buff.Add(st1);
            buff.Add(st2);
            // Frame information
            // byte channel / speed (1 x byte)
            byte cs = (byte)((item.Channel << 5) + item.Speed);
            // Channel fills the top three bits and Speed the low five; Channel 1 with Speed 2
            // gives 32 + 2 = 34 (0x22).
            buff.Add(cs);
            // byte frequency (1 x byte)
            buff.Add(item.Frequency);
            // byte rssi (1 x byte)
            buff.Add(item.Rssi);
            // A second 0x21 starts the data part. It is followed by 0x02 for a beam record, which
            // has no length byte, or by 0x03 and a length byte holding the low 8 bits of the
            // buffer length.
            buff.Add(0x21);            

            // Wakeup or SOF / Payload Length
            if (item.WakeupCounter > 0)
            {
                // (0x02 for Wakeup)
                buff.Add(0x02);
            }
            else
            {
                // Data Frame
                buff.Add(0x03);
                // byte length (1 x byte)
                buff.Add((byte)item.DataBuffer.Length);
            }
            
            // byte[length] (x bytes)
            buff.AddRange(item.DataBuffer);
                        
            var dc = new DataChunk(buff.ToArray(), 0, false);
            dc.TimeStamp = item.CreatedAt;
            this.saveAsWriter.Write(dc.ToByteArray());
        }

        /// <summary>
        /// Creates or truncates the save-as file and writes a default StorageHeader of
        /// STORAGE_HEADER_SIZE bytes; the stream lets others read and write the file while it is
        /// open.
        /// </summary>
        public void AppDocument_SavedDataItemsBegin(string path)
        {
            var sheader = new StorageHeader();
            this.saveAsFileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            this.saveAsWriter = new BinaryWriter(this.saveAsFileStream);
            this.saveAsWriter.Write(sheader.GetBuffer(), 0, StorageHeader.STORAGE_HEADER_SIZE);
            this.saveAsWriter.Flush();
        }
        
        /// <summary>
        /// Stops and disconnects like AppDocument_Stopped; storage stays attached so
        /// AppDocument_Started can resume into it.
        /// </summary>
        public bool AppDocument_Paused()
        {
            this.Zniffer.Stop();
            this.Zniffer.Connect(null);
            return true;
        }
        
        /// <summary>
        /// Drops the device connection after a cancelled open; always returns true.
        /// </summary>
        public bool AppDocument_OpenCanceled()
        {
            bool result = true;

            this.Zniffer.Connect(null);

            return result;
        }

        /// <summary>
        /// Full path of the external trace converter, set by the constructor.
        /// </summary>
        public string Converter { get; set; }

        /// <summary>
        /// Opens a trace file as the data source. The current connection and storage are released,
        /// the previous converted temp file is deleted, and beam and gap state are reset. If the
        /// storage header does not load, the file is run through the external converter and the
        /// converted copy is opened instead. Returns the opened path, or null when conversion
        /// fails.
        /// </summary>
        public string AppDocument_OpenCallback(string arg, bool isKeepAttached, Func<FileInfo, Pair<long, long>> selectedPart)
        {
            string result = null;
            this.Zniffer.Connect(null);
            this.ZWaveManager.TransportLayer.DetachStorage();
            //unset parse version for reopen (build not supported xbox)
            this.ZWaveManager.FrameLayer.SetClientParserVersion(this.Zniffer.SessionId, 0);
            
            if (File.Exists(ConvertedStoragePath))
            {
                File.Delete(ConvertedStoragePath);
            }

            bool res = false;
            previousDataFrame = null;
            isBeaming = false;
            res = this.ZWaveManager.TransportLayer.LoadStorageHeader(arg);
            this.logger("Opening file: {0}", res ? "OK" : "Failed");
            if (!res)
            {                
                this.logger("Converting with {0}", Converter);
                if (File.Exists(Converter))
                {
                    Process myProcess = new Process();
                    // Source and destination are quoted, so paths with spaces still pass as two
                    // arguments.
                    ProcessStartInfo pi = new ProcessStartInfo(this.Converter, string.Format("\"{0}\" \"{1}\"", arg, ConvertedStoragePath));
                    this.logger("Source: {0}, Destination: {1}", arg, ConvertedStoragePath);
                    pi.WindowStyle = ProcessWindowStyle.Minimized;
                    myProcess.StartInfo = pi;
                    myProcess.Start();
                    // Blocks the caller, polling once a second, until the converter exits; only
                    // exit code 0 counts as success.
                    while (!myProcess.HasExited)
                    {
						Thread.Sleep(1000);
                    }

                    if (myProcess.ExitCode == 0)
                    {
                        res = true;
                        arg = ConvertedStoragePath;
                    }

                    Thread.Sleep(100);
                    this.logger("Convertation: {0}", res ? "OK" : "Failed");
                }
                else
                {
                    // Reached only when conversion is needed and no converter file exists.
                    throw new ApplicationException("File Converter for previous Zniffer trace format not found. Please install File Converter for opening old traces.");
                }
            }
            
            if (res)
            {
                this.AppDocumentSource = AppDocumentSources.Opened;
                this.OpenedStoragePath = arg;
                result = this.OpenedStoragePath;
                var fi = new FileInfo(arg);
                // Files over 1,000,000 bytes let the caller pick a byte range. A null range opens
                // nothing and reports progress 100 instead.
                if (fi.Length > 1000000L && selectedPart != null)
                {
                    Pair<long, long> pair = selectedPart(fi);
                    if (pair != null)
                    {
                        Thread.Sleep(100);
                        this.Zniffer.Connect(new FileDataSource() { SourceName = arg, IsKeepOpened = isKeepAttached, FromPosition = pair.First, ToPosition = pair.Second });
                    }
                    else if (this.OpenFileProgressChanged != null)
                    {
                        this.OpenFileProgressChanged(100);
                    }
                }
                else
                {
                    Thread.Sleep(100);
                    this.Zniffer.Connect(new FileDataSource() { SourceName = arg, IsKeepOpened = isKeepAttached });
                }
            }

            return result;
        }

        /// <summary>
        /// Starts capture into a new file chosen by the user. The file becomes the active source,
        /// is attached with true, and line numbers restart. Returns the file path, or null if the
        /// device could not be started; the file stays attached either way.
        /// </summary>
        public string AppDocument_CreatedNew(string fileName, string port)
        {
            string path = null;
            this.LineNo = 0;

            this.AppDocumentSource = AppDocumentSources.CreatedNew;
            this.CreateNewStoragePath = fileName;
            path = this.CreateNewStoragePath;
            this.ZWaveManager.TransportLayer.DetachStorage();
            this.ZWaveManager.TransportLayer.AttachStorage(this.CreateNewStoragePath, true);

            this.previousDataFrame = null;            

            if (!this.StartZniffer(port))
            {
                path = null;
            }            
            
            return path;
        }
        #endregion
        #endregion

        #region SerialPort delegates

        /// <summary>
        /// Runs for each device frame and only queues it to ListenerWorkerThread;
        /// ProcessFramesReceived converts it later.
        /// </summary>
        private void Zniffer_DataFrameReceived(DataFrame frame)
        {
            ListenerWorkerThread.Add(frame);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Running item number, pre-incremented by CreateDataItem; reset to 0 on fresh starts, new
        /// files and source resets.
        /// </summary>
        private int LineNo { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// listener worker thread instance
        /// </summary>
        private Thread listenerWorker;

        /// <summary>
        /// Beam tracking used by ProcessFramesReceived: the most recent and the first frame of the
        /// current wake-up beam.
        /// </summary>
        private DataFrame lastBeamingDataFrame;

        private DataFrame firstBeamingDataFrame;

        /// <summary>
        /// Frame that the next gap is measured from; null gives a gap of 0.
        /// </summary>
        private DataFrame previousDataFrame;

        /// <summary>
        /// True from the first beam frame until a normal frame closes the beam, a pause, or an
        /// open.
        /// </summary>
        private bool isBeaming;
        #endregion        
    }
}
