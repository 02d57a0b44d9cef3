/*
 * Windows Forms test tool that drives a Z-Wave controller module over a serial port through an
 * application layer, lists the network's nodes, includes, excludes and resets nodes, and runs
 * reliability tests that send Basic Set frames to chosen nodes while counting sent, acknowledged
 * and failed packets. Main reads the port and baud rate, Form1_Load builds the port menu and
 * subscribes to the layer's events, and Setup opens the port, checks the module and fills the node
 * list. Layer events can arrive on other threads and are re-invoked on formThread before touching
 * controls. A test either loops on a worker thread in Run or hands the loop to the module via
 * RunMeta, with results coming back through TestEvent; the nested Logging class appends
 * tab-separated lines to log.txt in the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Pridevex.ZWave.Communication;
using Pridevex.ZCmdClass;
using System.IO;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Diagnostics;
namespace ZWaveERTT
{
    /// <summary>
    /// Main Window for the application
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        #region Constants

        private const byte MaxNodes = 232;
        /// <summary>
        /// Passed as the first argument to every ZWaveSetNodeInformation call in this form.
        /// </summary>
        private const byte TRANSMIT_OPTION_ACK = 0x01;
        private const byte TRANSMIT_OPTION_AUTO_ROUTE = 0x04;
        private const byte LEARN_MODE_DONE = 6;
        private const byte UPDATE_STATE_SUC_ID = 16;
        /// <summary>
        /// Selects the cast-type bits of a frame's receive status; ApplicationCommandEvent compares
        /// the masked value with the three RECEIVE_STATUS_TYPE constants below.
        /// </summary>
        private const byte RECEIVE_STATUS_TYPE_MASK = 0x0C;
        private const byte RECEIVE_STATUS_TYPE_SINGLE = 0x00;
        private const byte TRANSMIT_OPTION_NO_RETRANSMIT = 0x40;
        private const byte RECEIVE_STATUS_TYPE_BROAD = 0x04;
        private const byte RECEIVE_STATUS_TYPE_MULTI = 0x08;    
        #endregion

        #region Variables

        #region Local Control

        /// <summary>
        /// Global variable for the applicationLayer
        /// </summary>
        public static IApplicationLayer applicationLayer;
        /// <summary>
        /// Page number written into the "Continued Page" marker each time StartNewFile rolls the
        /// log; SetupConfiguration resets it to 1.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Default rate, replaced by a "baudrate=" argument in Main and placed into the connection
        /// string by PortStr.
        /// </summary>
        private static string baudRate = "115200";
        /// <summary>
        /// Static so Main can set it before the form exists; when still null at Open, the saved
        /// registry port and then every system port are tried in turn.
        /// </summary>
        private static string portName;
        private string[] portNames;
        private ASCIIEncoding encoding = new ASCIIEncoding();
        /// <summary>
        /// One bit per node ID for module-driven tests: node n sets bit (n-1)&amp;7 of byte
        /// (n-1)&gt;&gt;3, so 29 bytes cover IDs 1 to 232; node 10 sets 0x02 in byte 1.
        /// </summary>
        private byte[] testnodemask;
        /// <summary>
        /// Transmit options for the running test, rebuilt from the check boxes in
        /// SetupConfiguration and again in StartNewFile.
        /// </summary>
        public TXOption txOption;
        /// <summary>
        /// Starts at HKEY_LOCAL_MACHINE; the constructor moves it down to the application's own
        /// subkey, where the chosen COM port is saved.
        /// </summary>
        private RegistryKey OurKey = Registry.LocalMachine;
        private Device dev = new Device();
        private System.Windows.Forms.ColumnHeader columnHeaderNode;
        private System.Windows.Forms.ColumnHeader columnHeaderDeviceType;
        private System.Windows.Forms.ColumnHeader columnHeaderStatus;
        private System.Windows.Forms.ColumnHeader columnHeaderTotalError;
        private System.Windows.Forms.GroupBox groupBoxTestMode;
        private System.Windows.Forms.RadioButton radioButtonBasicSet0;
        private System.Windows.Forms.RadioButton radioButtonBasicSet255;

        private System.Windows.Forms.RadioButton radioButtonBasicSet0255;
        private System.Windows.Forms.Button buttonStart100;
        private System.Windows.Forms.Button buttonStart1000;
        private System.Windows.Forms.Button buttonStart100000;
        private System.Windows.Forms.Button buttonStartForever;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonAddNode;
        private System.Windows.Forms.Button buttonResetNode;
        private System.Windows.Forms.Button buttonResetCtrl;
        private System.Windows.Forms.Button buttonReplReceive;
        private System.Windows.Forms.GroupBox gBoxTransmission;
        private System.Windows.Forms.CheckBox cBoxRetransmission;
        private System.Windows.Forms.CheckBox cBoxLogToFile;
        private System.Windows.Forms.CheckBox cBoxLowPower;
        private System.Windows.Forms.Label labelHomeIDField;
        private System.Windows.Forms.Label labelHomeID;
        private System.Windows.Forms.Label labelControllerField;
        private System.Windows.Forms.Label labelController;
        private System.Windows.Forms.Label labelStatusField;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.GroupBox groupBoxTest;
        private System.Windows.Forms.GroupBox groupBoxConfig;
        private System.Windows.Forms.Button buttonInfo;

        private System.Windows.Forms.ListView listViewNodes;
        private System.Windows.Forms.Label labelPacketSend;
        private System.Windows.Forms.Label labelPSend;
        private System.Windows.Forms.Label labelPacketReceived;
        private System.Windows.Forms.Label labelPRecv;

        private string ver;
        private Library lib;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.CheckBox checkEmbeddedCtrl;
        private System.Windows.Forms.CheckBox checkSendDataMeta;

        /// <summary>
        /// Cache of each node's command classes, rebuilt on every Setup and cleared whenever the
        /// controller is reset to default.
        /// </summary>
        private CmdClassStorage SupportedClasses;
        /// <summary>
        /// Thread that created the form; handlers compare the current thread with it to decide
        /// whether they must re-invoke themselves through Invoke.
        /// </summary>
        private Thread formThread;
        /// <summary>
        /// Worker running RunThreadFunction; StopThread waits for it to finish.
        /// </summary>
        private Thread runThread;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuSettings;
        private System.Windows.Forms.MenuItem menuPort;

        private Logging debugLog;
        private System.Windows.Forms.TextBox textBoxTxDelay;
        private System.Windows.Forms.Label labelTxDelay;
        private System.Windows.Forms.GroupBox groupTxControl;
        private System.Windows.Forms.TextBox textBoxPayLoadLength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxTxOnlyListening;
        private Node ctrlNodeInfo;
        private Node[] nodes;
        private Node node;
        private string[] itemString;
        private int homeId;
        private int packetsSend;
        private int packetSendSuccess;
        private int packetUARTErrors;
        /// <summary>
        /// Errors counted since the last full pass over nodeList; DisplayStatus logs and resets it
        /// at each pass boundary.
        /// </summary>
        private int logNoOfErrors;
        /// <summary>
        /// Sends per node for the test; 65535 is treated as no limit by Run and TestEvent.
        /// </summary>
        private int iMax;
        /// <summary>
        /// Frame choice from the radio buttons: 0 sends value 0, 1 sends 255, 2 alternates per
        /// pass.
        /// </summary>
        private int iMode;
        /// <summary>
        /// Running send counter that starts at 1; Run uses it both for the stop condition and for
        /// the alternation in mode 2.
        /// </summary>
        private int noOfRuns;
        /// <summary>
        /// Number of sends between flushes of the pending log text, set to 100 sends per target
        /// node.
        /// </summary>
        private int backup;
        private byte controllerNode;
        private byte SUC;
        private byte startNode;
        private byte endNode;
        /// <summary>
        /// Node IDs the PC-driven loop sends to; the controller's own ID is never added.
        /// </summary>
        private ArrayList nodeList = new ArrayList();
        private ArrayList LastSUCRouteTo = new ArrayList();
        /// <summary>
        /// Test command passed to ZWaveTest: 1 for plain test frames, 2 when the meta variant is
        /// checked.
        /// </summary>
        private int testCmd;
        private bool retransmission;
        /// <summary>
        /// Read by the worker loop and by TestEvent; once set, no further sends are counted.
        /// </summary>
        private bool Stop;
        private bool slaveController;
        private byte txDelay;
        private byte txPayloadLen;
        /// <summary>
        /// Log text built up between flushes; holds the current line started by a timestamp and is
        /// written by FillFooter, StartNewFile and DisplayStatus.
        /// </summary>
        private StringBuilder st;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelPUARTErrors;
        /// <summary>
        /// Set by StopThread to ask Run to quit between sends.
        /// </summary>
        private ManualResetEvent EventStop = new ManualResetEvent(false);
        /// <summary>
        /// Set by Run when it has seen EventStop and returned, so StopThread can stop waiting.
        /// </summary>
        private ManualResetEvent EventStopped = new ManualResetEvent(false);

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set when the user picks another port so that Open closes the current connection before
        /// opening the new one.
        /// </summary>
        private bool closePort = false;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set thread once so we can determine if the current thread
            // is the thead that was used to create the form.  When multiple
            // threads are used in the program you may not call Windows Forms
            // functions on any thread except the one created by the form
            formThread = Thread.CurrentThread;

            // Value 0 is the default test mode.
            radioButtonBasicSet0.Checked = true;

            //create key
            OurKey = OurKey.OpenSubKey("Software", true);
            // CreateSubKey returns the existing key when it is already there, so every start
            // reuses the same key; each OpenSubKey asks for write access because the port choice
            // is written back later.
            OurKey.CreateSubKey("Pridevex");
            OurKey = OurKey.OpenSubKey("Pridevex", true);
            OurKey.CreateSubKey("Z-Wave ERTT");
            OurKey = OurKey.OpenSubKey("Z-Wave ERTT", true);
        }

        /// <summary>
        /// Method called before close
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Closes the serial connection held by the static application layer together with
                // the form's components.
                if (applicationLayer != null)
                {
                    applicationLayer.Close();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.listViewNodes = new System.Windows.Forms.ListView();
            this.columnHeaderNode = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDeviceType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTotalError = new System.Windows.Forms.ColumnHeader();
            this.groupBoxTestMode = new System.Windows.Forms.GroupBox();
            this.radioButtonBasicSet0255 = new System.Windows.Forms.RadioButton();
            this.radioButtonBasicSet255 = new System.Windows.Forms.RadioButton();
            this.radioButtonBasicSet0 = new System.Windows.Forms.RadioButton();
            this.buttonStart100 = new System.Windows.Forms.Button();
            this.buttonStart1000 = new System.Windows.Forms.Button();
            this.buttonStart100000 = new System.Windows.Forms.Button();
            this.buttonStartForever = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonAddNode = new System.Windows.Forms.Button();
            this.buttonResetNode = new System.Windows.Forms.Button();
            this.buttonResetCtrl = new System.Windows.Forms.Button();
            this.buttonReplReceive = new System.Windows.Forms.Button();
            this.gBoxTransmission = new System.Windows.Forms.GroupBox();
            this.cBoxLowPower = new System.Windows.Forms.CheckBox();
            this.cBoxRetransmission = new System.Windows.Forms.CheckBox();
            this.labelHomeIDField = new System.Windows.Forms.Label();
            this.labelHomeID = new System.Windows.Forms.Label();
            this.labelControllerField = new System.Windows.Forms.Label();
            this.labelController = new System.Windows.Forms.Label();
            this.labelStatusField = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.groupBoxTest = new System.Windows.Forms.GroupBox();
            this.groupBoxConfig = new System.Windows.Forms.GroupBox();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.labelPacketSend = new System.Windows.Forms.Label();
            this.labelPSend = new System.Windows.Forms.Label();
            this.labelPacketReceived = new System.Windows.Forms.Label();
            this.labelPRecv = new System.Windows.Forms.Label();
            this.cBoxLogToFile = new System.Windows.Forms.CheckBox();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.buttonExit = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuSettings = new System.Windows.Forms.MenuItem();
            this.menuPort = new System.Windows.Forms.MenuItem();
            this.groupTxControl = new System.Windows.Forms.GroupBox();
            this.checkBoxTxOnlyListening = new System.Windows.Forms.CheckBox();
            this.textBoxPayLoadLength = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxTxDelay = new System.Windows.Forms.TextBox();
            this.labelTxDelay = new System.Windows.Forms.Label();
            this.checkSendDataMeta = new System.Windows.Forms.CheckBox();
            this.checkEmbeddedCtrl = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelPUARTErrors = new System.Windows.Forms.Label();
            this.groupBoxTestMode.SuspendLayout();
            this.gBoxTransmission.SuspendLayout();
            this.groupBoxTest.SuspendLayout();
            this.groupBoxConfig.SuspendLayout();
            this.groupTxControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewNodes
            // 
            this.listViewNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderNode,
            this.columnHeaderDeviceType,
            this.columnHeaderStatus,
            this.columnHeaderTotalError});
            this.listViewNodes.FullRowSelect = true;
            this.listViewNodes.GridLines = true;
            this.listViewNodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewNodes.HideSelection = false;
            this.listViewNodes.Location = new System.Drawing.Point(16, 120);
            this.listViewNodes.Name = "listViewNodes";
            this.listViewNodes.Size = new System.Drawing.Size(272, 232);
            this.listViewNodes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewNodes.TabIndex = 2;
            this.listViewNodes.UseCompatibleStateImageBehavior = false;
            this.listViewNodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderNode
            // 
            this.columnHeaderNode.Text = "Node ID";
            this.columnHeaderNode.Width = 52;
            // 
            // columnHeaderDeviceType
            // 
            this.columnHeaderDeviceType.Text = "Device Type";
            this.columnHeaderDeviceType.Width = 125;
            // 
            // columnHeaderStatus
            // 
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 42;
            // 
            // columnHeaderTotalError
            // 
            this.columnHeaderTotalError.Text = "Errors";
            this.columnHeaderTotalError.Width = 42;
            // 
            // groupBoxTestMode
            // 
            this.groupBoxTestMode.Controls.Add(this.radioButtonBasicSet0255);
            this.groupBoxTestMode.Controls.Add(this.radioButtonBasicSet255);
            this.groupBoxTestMode.Controls.Add(this.radioButtonBasicSet0);
            this.groupBoxTestMode.Location = new System.Drawing.Point(296, 248);
            this.groupBoxTestMode.Name = "groupBoxTestMode";
            this.groupBoxTestMode.Size = new System.Drawing.Size(168, 104);
            this.groupBoxTestMode.TabIndex = 3;
            this.groupBoxTestMode.TabStop = false;
            this.groupBoxTestMode.Text = "Test Mode";
            // 
            // radioButtonBasicSet0255
            // 
            this.radioButtonBasicSet0255.Location = new System.Drawing.Point(16, 72);
            this.radioButtonBasicSet0255.Name = "radioButtonBasicSet0255";
            this.radioButtonBasicSet0255.Size = new System.Drawing.Size(144, 16);
            this.radioButtonBasicSet0255.TabIndex = 2;
            this.radioButtonBasicSet0255.Text = "Basic Set, Value 0 / 255";
            // 
            // radioButtonBasicSet255
            // 
            this.radioButtonBasicSet255.Location = new System.Drawing.Point(16, 48);
            this.radioButtonBasicSet255.Name = "radioButtonBasicSet255";
            this.radioButtonBasicSet255.Size = new System.Drawing.Size(128, 16);
            this.radioButtonBasicSet255.TabIndex = 1;
            this.radioButtonBasicSet255.Text = "Basic Set, Value 255";
            // 
            // radioButtonBasicSet0
            // 
            this.radioButtonBasicSet0.Location = new System.Drawing.Point(16, 24);
            this.radioButtonBasicSet0.Name = "radioButtonBasicSet0";
            this.radioButtonBasicSet0.Size = new System.Drawing.Size(120, 16);
            this.radioButtonBasicSet0.TabIndex = 0;
            this.radioButtonBasicSet0.Text = "Basic Set, Value 0";
            // 
            // buttonStart100
            // 
            this.buttonStart100.Location = new System.Drawing.Point(16, 16);
            this.buttonStart100.Name = "buttonStart100";
            this.buttonStart100.Size = new System.Drawing.Size(80, 24);
            this.buttonStart100.TabIndex = 4;
            this.buttonStart100.Text = "Start 100";
            this.buttonStart100.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStart100.Click += new System.EventHandler(this.buttonStart100_Click);
            // 
            // buttonStart1000
            // 
            this.buttonStart1000.Location = new System.Drawing.Point(16, 40);
            this.buttonStart1000.Name = "buttonStart1000";
            this.buttonStart1000.Size = new System.Drawing.Size(80, 24);
            this.buttonStart1000.TabIndex = 5;
            this.buttonStart1000.Text = "Start 1000";
            this.buttonStart1000.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStart1000.Click += new System.EventHandler(this.buttonStart1000_Click);
            // 
            // buttonStart100000
            // 
            this.buttonStart100000.Location = new System.Drawing.Point(16, 64);
            this.buttonStart100000.Name = "buttonStart100000";
            this.buttonStart100000.Size = new System.Drawing.Size(80, 24);
            this.buttonStart100000.TabIndex = 6;
            this.buttonStart100000.Text = "Start 100.000";
            this.buttonStart100000.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStart100000.Click += new System.EventHandler(this.buttonStart100000_Click);
            // 
            // buttonStartForever
            // 
            this.buttonStartForever.Location = new System.Drawing.Point(16, 88);
            this.buttonStartForever.Name = "buttonStartForever";
            this.buttonStartForever.Size = new System.Drawing.Size(80, 24);
            this.buttonStartForever.TabIndex = 7;
            this.buttonStartForever.Text = "Start forever";
            this.buttonStartForever.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStartForever.Click += new System.EventHandler(this.buttonStartForever_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(16, 120);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(80, 24);
            this.buttonStop.TabIndex = 8;
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonAddNode
            // 
            this.buttonAddNode.Location = new System.Drawing.Point(16, 16);
            this.buttonAddNode.Name = "buttonAddNode";
            this.buttonAddNode.Size = new System.Drawing.Size(75, 32);
            this.buttonAddNode.TabIndex = 9;
            this.buttonAddNode.Text = "Add Node";
            this.buttonAddNode.Click += new System.EventHandler(this.buttonAddNode_Click);
            // 
            // buttonResetNode
            // 
            this.buttonResetNode.Location = new System.Drawing.Point(16, 48);
            this.buttonResetNode.Name = "buttonResetNode";
            this.buttonResetNode.Size = new System.Drawing.Size(75, 32);
            this.buttonResetNode.TabIndex = 10;
            this.buttonResetNode.Text = "Exclude Node";
            this.buttonResetNode.Click += new System.EventHandler(this.buttonResetNode_Click);
            // 
            // buttonResetCtrl
            // 
            this.buttonResetCtrl.Location = new System.Drawing.Point(16, 112);
            this.buttonResetCtrl.Name = "buttonResetCtrl";
            this.buttonResetCtrl.Size = new System.Drawing.Size(75, 32);
            this.buttonResetCtrl.TabIndex = 11;
            this.buttonResetCtrl.Text = "Reset Ctrl";
            this.buttonResetCtrl.Click += new System.EventHandler(this.buttonResetCtrl_Click);
            // 
            // buttonReplReceive
            // 
            this.buttonReplReceive.Location = new System.Drawing.Point(16, 80);
            this.buttonReplReceive.Name = "buttonReplReceive";
            this.buttonReplReceive.Size = new System.Drawing.Size(75, 32);
            this.buttonReplReceive.TabIndex = 12;
            this.buttonReplReceive.Text = "Start Learn Mode";
            this.buttonReplReceive.Click += new System.EventHandler(this.buttonReplReceive_Click);
            // 
            // gBoxTransmission
            // 
            this.gBoxTransmission.Controls.Add(this.cBoxLowPower);
            this.gBoxTransmission.Controls.Add(this.cBoxRetransmission);
            this.gBoxTransmission.Location = new System.Drawing.Point(224, 520);
            this.gBoxTransmission.Name = "gBoxTransmission";
            this.gBoxTransmission.Size = new System.Drawing.Size(128, 80);
            this.gBoxTransmission.TabIndex = 36;
            this.gBoxTransmission.TabStop = false;
            this.gBoxTransmission.Text = "Transmission";
            // 
            // cBoxLowPower
            // 
            this.cBoxLowPower.Location = new System.Drawing.Point(8, 40);
            this.cBoxLowPower.Name = "cBoxLowPower";
            this.cBoxLowPower.Size = new System.Drawing.Size(104, 24);
            this.cBoxLowPower.TabIndex = 1;
            this.cBoxLowPower.Text = "Low Power";
            // 
            // cBoxRetransmission
            // 
            this.cBoxRetransmission.Location = new System.Drawing.Point(8, 16);
            this.cBoxRetransmission.Name = "cBoxRetransmission";
            this.cBoxRetransmission.Size = new System.Drawing.Size(104, 24);
            this.cBoxRetransmission.TabIndex = 0;
            this.cBoxRetransmission.Text = "Retransmission";
            // 
            // labelHomeIDField
            // 
            this.labelHomeIDField.Location = new System.Drawing.Point(120, 80);
            this.labelHomeIDField.Name = "labelHomeIDField";
            this.labelHomeIDField.Size = new System.Drawing.Size(144, 16);
            this.labelHomeIDField.TabIndex = 42;
            // 
            // labelHomeID
            // 
            this.labelHomeID.Location = new System.Drawing.Point(16, 80);
            this.labelHomeID.Name = "labelHomeID";
            this.labelHomeID.Size = new System.Drawing.Size(104, 16);
            this.labelHomeID.TabIndex = 41;
            this.labelHomeID.Text = "Controller Home ID:";
            // 
            // labelControllerField
            // 
            this.labelControllerField.Location = new System.Drawing.Point(96, 56);
            this.labelControllerField.Name = "labelControllerField";
            this.labelControllerField.Size = new System.Drawing.Size(224, 16);
            this.labelControllerField.TabIndex = 40;
            // 
            // labelController
            // 
            this.labelController.Location = new System.Drawing.Point(16, 56);
            this.labelController.Name = "labelController";
            this.labelController.Size = new System.Drawing.Size(72, 16);
            this.labelController.TabIndex = 39;
            this.labelController.Text = "Controller ID:";
            // 
            // labelStatusField
            // 
            this.labelStatusField.BackColor = System.Drawing.SystemColors.Control;
            this.labelStatusField.Location = new System.Drawing.Point(64, 16);
            this.labelStatusField.Name = "labelStatusField";
            this.labelStatusField.Size = new System.Drawing.Size(336, 23);
            this.labelStatusField.TabIndex = 38;
            // 
            // labelStatus
            // 
            this.labelStatus.BackColor = System.Drawing.SystemColors.Control;
            this.labelStatus.Location = new System.Drawing.Point(16, 16);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(40, 16);
            this.labelStatus.TabIndex = 37;
            this.labelStatus.Text = "Status:";
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(32, 520);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(75, 23);
            this.buttonAbort.TabIndex = 43;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // groupBoxTest
            // 
            this.groupBoxTest.Controls.Add(this.buttonStart100);
            this.groupBoxTest.Controls.Add(this.buttonStop);
            this.groupBoxTest.Controls.Add(this.buttonStart1000);
            this.groupBoxTest.Controls.Add(this.buttonStart100000);
            this.groupBoxTest.Controls.Add(this.buttonStartForever);
            this.groupBoxTest.Location = new System.Drawing.Point(120, 360);
            this.groupBoxTest.Name = "groupBoxTest";
            this.groupBoxTest.Size = new System.Drawing.Size(104, 152);
            this.groupBoxTest.TabIndex = 44;
            this.groupBoxTest.TabStop = false;
            this.groupBoxTest.Text = "Test";
            // 
            // groupBoxConfig
            // 
            this.groupBoxConfig.Controls.Add(this.buttonResetNode);
            this.groupBoxConfig.Controls.Add(this.buttonResetCtrl);
            this.groupBoxConfig.Controls.Add(this.buttonAddNode);
            this.groupBoxConfig.Controls.Add(this.buttonReplReceive);
            this.groupBoxConfig.Location = new System.Drawing.Point(16, 360);
            this.groupBoxConfig.Name = "groupBoxConfig";
            this.groupBoxConfig.Size = new System.Drawing.Size(104, 152);
            this.groupBoxConfig.TabIndex = 45;
            this.groupBoxConfig.TabStop = false;
            this.groupBoxConfig.Text = "Config";
            // 
            // buttonInfo
            // 
            this.buttonInfo.Location = new System.Drawing.Point(32, 544);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(75, 23);
            this.buttonInfo.TabIndex = 46;
            this.buttonInfo.Text = "Info";
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // labelPacketSend
            // 
            this.labelPacketSend.Location = new System.Drawing.Point(296, 120);
            this.labelPacketSend.Name = "labelPacketSend";
            this.labelPacketSend.Size = new System.Drawing.Size(100, 16);
            this.labelPacketSend.TabIndex = 47;
            this.labelPacketSend.Text = "Packets Sent :";
            // 
            // labelPSend
            // 
            this.labelPSend.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPSend.Location = new System.Drawing.Point(299, 136);
            this.labelPSend.Name = "labelPSend";
            this.labelPSend.Size = new System.Drawing.Size(97, 16);
            this.labelPSend.TabIndex = 48;
            // 
            // labelPacketReceived
            // 
            this.labelPacketReceived.Location = new System.Drawing.Point(296, 162);
            this.labelPacketReceived.Name = "labelPacketReceived";
            this.labelPacketReceived.Size = new System.Drawing.Size(104, 16);
            this.labelPacketReceived.TabIndex = 49;
            this.labelPacketReceived.Text = "Packets Received:";
            // 
            // labelPRecv
            // 
            this.labelPRecv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPRecv.Location = new System.Drawing.Point(300, 178);
            this.labelPRecv.Name = "labelPRecv";
            this.labelPRecv.Size = new System.Drawing.Size(96, 16);
            this.labelPRecv.TabIndex = 50;
            // 
            // cBoxLogToFile
            // 
            this.cBoxLogToFile.Checked = true;
            this.cBoxLogToFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cBoxLogToFile.Location = new System.Drawing.Point(360, 560);
            this.cBoxLogToFile.Name = "cBoxLogToFile";
            this.cBoxLogToFile.Size = new System.Drawing.Size(88, 24);
            this.cBoxLogToFile.TabIndex = 51;
            this.cBoxLogToFile.Text = "Log to file";
            this.cBoxLogToFile.CheckedChanged += new System.EventHandler(this.cBoxLogToFile_CheckedChanged);
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "notifyIcon";
            this.notifyIcon.Visible = true;
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(136, 544);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(80, 24);
            this.buttonExit.TabIndex = 52;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSettings});
            // 
            // menuSettings
            // 
            this.menuSettings.Index = 0;
            this.menuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPort});
            this.menuSettings.ShowShortcut = false;
            this.menuSettings.Text = "&Settings";
            // 
            // menuPort
            // 
            this.menuPort.Index = 0;
            this.menuPort.Text = "&Port";
            // 
            // groupTxControl
            // 
            this.groupTxControl.Controls.Add(this.checkBoxTxOnlyListening);
            this.groupTxControl.Controls.Add(this.textBoxPayLoadLength);
            this.groupTxControl.Controls.Add(this.label1);
            this.groupTxControl.Controls.Add(this.textBoxTxDelay);
            this.groupTxControl.Controls.Add(this.labelTxDelay);
            this.groupTxControl.Controls.Add(this.checkSendDataMeta);
            this.groupTxControl.Controls.Add(this.checkEmbeddedCtrl);
            this.groupTxControl.Location = new System.Drawing.Point(224, 360);
            this.groupTxControl.Name = "groupTxControl";
            this.groupTxControl.Size = new System.Drawing.Size(240, 160);
            this.groupTxControl.TabIndex = 53;
            this.groupTxControl.TabStop = false;
            this.groupTxControl.Text = "Tx Control";
            // 
            // checkBoxTxOnlyListening
            // 
            this.checkBoxTxOnlyListening.Location = new System.Drawing.Point(16, 128);
            this.checkBoxTxOnlyListening.Name = "checkBoxTxOnlyListening";
            this.checkBoxTxOnlyListening.Size = new System.Drawing.Size(168, 24);
            this.checkBoxTxOnlyListening.TabIndex = 6;
            this.checkBoxTxOnlyListening.Text = "Tx only listening nodes";
            // 
            // textBoxPayLoadLength
            // 
            this.textBoxPayLoadLength.Location = new System.Drawing.Point(104, 96);
            this.textBoxPayLoadLength.Name = "textBoxPayLoadLength";
            this.textBoxPayLoadLength.Size = new System.Drawing.Size(100, 20);
            this.textBoxPayLoadLength.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Payload length:";
            // 
            // textBoxTxDelay
            // 
            this.textBoxTxDelay.Location = new System.Drawing.Point(104, 64);
            this.textBoxTxDelay.Name = "textBoxTxDelay";
            this.textBoxTxDelay.Size = new System.Drawing.Size(100, 20);
            this.textBoxTxDelay.TabIndex = 3;
            // 
            // labelTxDelay
            // 
            this.labelTxDelay.Location = new System.Drawing.Point(40, 72);
            this.labelTxDelay.Name = "labelTxDelay";
            this.labelTxDelay.Size = new System.Drawing.Size(56, 16);
            this.labelTxDelay.TabIndex = 2;
            this.labelTxDelay.Text = "Tx Delay:";
            // 
            // checkSendDataMeta
            // 
            this.checkSendDataMeta.Location = new System.Drawing.Point(16, 40);
            this.checkSendDataMeta.Name = "checkSendDataMeta";
            this.checkSendDataMeta.Size = new System.Drawing.Size(152, 24);
            this.checkSendDataMeta.TabIndex = 1;
            this.checkSendDataMeta.Text = "Use ZW_SendDataMeta";
            // 
            // checkEmbeddedCtrl
            // 
            this.checkEmbeddedCtrl.Location = new System.Drawing.Point(16, 16);
            this.checkEmbeddedCtrl.Name = "checkEmbeddedCtrl";
            this.checkEmbeddedCtrl.Size = new System.Drawing.Size(160, 24);
            this.checkEmbeddedCtrl.TabIndex = 0;
            this.checkEmbeddedCtrl.Text = "Tx is controlled by module";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(296, 203);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 54;
            this.label2.Text = "UART Errors:";
            // 
            // labelPUARTErrors
            // 
            this.labelPUARTErrors.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPUARTErrors.Location = new System.Drawing.Point(300, 219);
            this.labelPUARTErrors.Name = "labelPUARTErrors";
            this.labelPUARTErrors.Size = new System.Drawing.Size(96, 16);
            this.labelPUARTErrors.TabIndex = 55;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(470, 615);
            this.Controls.Add(this.labelPUARTErrors);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupTxControl);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.cBoxLogToFile);
            this.Controls.Add(this.labelPRecv);
            this.Controls.Add(this.labelPacketReceived);
            this.Controls.Add(this.labelPSend);
            this.Controls.Add(this.labelPacketSend);
            this.Controls.Add(this.buttonInfo);
            this.Controls.Add(this.groupBoxConfig);
            this.Controls.Add(this.groupBoxTest);
            this.Controls.Add(this.labelHomeIDField);
            this.Controls.Add(this.labelHomeID);
            this.Controls.Add(this.labelControllerField);
            this.Controls.Add(this.labelController);
            this.Controls.Add(this.labelStatusField);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.gBoxTransmission);
            this.Controls.Add(this.groupBoxTestMode);
            this.Controls.Add(this.listViewNodes);
            this.Controls.Add(this.buttonAbort);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "ERTT .NET";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBoxTestMode.ResumeLayout(false);
            this.gBoxTransmission.ResumeLayout(false);
            this.groupBoxTest.ResumeLayout(false);
            this.groupBoxConfig.ResumeLayout(false);
            this.groupTxControl.ResumeLayout(false);
            this.groupTxControl.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Main
        /// <summary>
        /// The main entry point for the application.
        /// Reads the optional "port=" and "baudrate=" arguments.
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        private static void Main(string[] args)
        {
            // Each argument has the form name=value; the name is lower-cased, so "PORT=COM3" and
            // "port=COM3" both set portName to "COM3". Unknown names are ignored.
            for (int i = 0; i < args.Length; i++)
            {
                string[] s = args[i].Split('=');

                if (s[0].ToLower(System.Globalization.CultureInfo.CurrentCulture).CompareTo("port") == 0)
                    portName = s[1];

                if (s[0].ToLower(System.Globalization.CultureInfo.CurrentCulture).CompareTo("baudrate") == 0)
                    baudRate = s[1];
            }

            Application.Run(new Form1());
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {

            try
            {
                // Port list comes from the registry's serial device map; an empty array when that
                // key is absent leaves the Port menu empty.
                this.portNames = GetPortNames();
                string ourPort = "";

                // Marks the previously saved port as checked; the comparison ignores case.
                if (OurKey.GetValue(RegEntries.COMPORT.ToString()) != null)
                    ourPort = (string)OurKey.GetValue(RegEntries.COMPORT.ToString());

                foreach (string sp in portNames)
                {
                    MenuItem m = new MenuItem(sp);
                    if (string.Compare(sp, ourPort, true) == 0)
                        m.Checked = true;
                    else
                        m.Checked = false;
                    m.Click += new System.EventHandler(this.menuPortSelected_Click);
                    this.menuPort.MenuItems.Add(m);
                }

                // Handlers are attached before Setup so any event raised while the module is
                // opened and queried already reaches the form.
                applicationLayer = new ApplicationLayer();
                applicationLayer.ApplicationCommandEvent += new EventHandler<ApplicationCommandEventArgs>(ApplicationCommandEvent);
                applicationLayer.UnknownCommandEvent += new EventHandler<UnknownCommandEventArgs>(UnknownCommandEvent);
                applicationLayer.AddNodeEvent += new EventHandler<AddNodeEventArgs>(AddNodeEvent);
                applicationLayer.RemoveNodeEvent += new EventHandler<RemoveNodeEventArgs>(RemoveNodeEvent);
                applicationLayer.UpdateEvent += new EventHandler<UpdateEventArgs>(UpdateEvent);
                applicationLayer.TestEvent += new EventHandler<TestEventArgs>(TestEvent);

                Setup();
            }
            catch
            {
                // After the message the exception is rethrown, so a failed load still ends the
                // application's start-up.
                MessageBox.Show("Failed to load ZWave");
                throw;
            }
        }

        private void menuPortSelected_Click(object sender, System.EventArgs e)
        {
            foreach (MenuItem mi in menuPort.MenuItems)
                mi.Checked = false;

            MenuItem m = (MenuItem)sender;
            // Makes the next Open close the current connection before opening the chosen port.
            closePort = true;
            m.Checked = true;
            portName = m.Text;
            // Saved so the same port is tried first on the next start.
            OurKey.SetValue(RegEntries.COMPORT.ToString(), portName);
            Setup();
        }

        #region General

        /// <summary>
        /// Get ports on the computer
        /// </summary>
        /// <returns>The serial ports found in the registry</returns>
        public string[] GetPortNames()
        {
            RegistryKey rkComPortRoot = null;
            RegistryKey rkComPortEnum = null;
            string[] portNames = null;

            // Read access to the serial map is asserted for code-access security and reverted in
            // the finally block whatever happens.
            RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.Read, "HKEY_LOCAL_MACHINE\\HARDWARE\\DEVICEMAP\\SERIALCOMM");
            regPerm.Assert();
            try
            {
                rkComPortRoot = Registry.LocalMachine;
                rkComPortEnum = rkComPortRoot.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM", false);
                if (rkComPortEnum != null)
                {
                    // Value names are device names; the values themselves are the port names, such
                    // as COM1, that are returned.
                    string[] names = rkComPortEnum.GetValueNames();
                    portNames = new string[names.Length];
                    for (int i = 0; i < names.Length; i++)
                        portNames[i] = (string)rkComPortEnum.GetValue(names[i]);
                }
            }
            finally
            {
                if (rkComPortRoot != null)
                    rkComPortRoot.Close();
                if (rkComPortEnum != null)
                    rkComPortEnum.Close();
                System.Security.CodeAccessPermission.RevertAssert();
            }

            // Never returns null, so callers can enumerate the result directly.
            if (portNames == null)
                portNames = new string[0];

            return portNames;
        }


        /// <summary>
        /// Opens the module, checks that it holds a PC static controller identity, offers a reset
        /// when it does not, then advertises that identity and reloads all controller and node
        /// data. Buttons are disabled for the whole call and enabled again whether or not it
        /// succeeded.
        /// </summary>
        private void Setup()
        {
            EnableButtons(false, false);
            if (Open())
            {
                try
                {
                    // nodes is filled here and replaced again by LoadNodesForController through
                    // GetAllNodes.
                    nodes = applicationLayer.EnumerateNodes();

                    this.SupportedClasses = new CmdClassStorage();

                    // VerifyNodeInfo returns false for a module whose node is not a static
                    // controller of PC type or lower; it throws when the home ID cannot be read,
                    // which the catch below reports as no module.
                    if (!VerifyNodeInfo())
                    {
                        if (MessageBox.Show("Unable to Verify NodeInfo on module" + System.Environment.NewLine + "Do you wish to reset module", "Error Verify module", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Node information is set before the reset to default, and the class
                            // cache is cleared afterwards so no stale classes survive for reused
                            // node IDs.
                            applicationLayer.ZWaveSetNodeInformation(TRANSMIT_OPTION_ACK, (byte)GenericType.GENERIC_TYPE_STATIC_CONTROLLER, (byte)StaticController.SPECIFIC_TYPE_PC_CONTROLLER, new byte[] { (byte)cmdClass.COMMAND_CLASS_CONTROLLER_REPLICATION });
                            ThreadSafe_labelStatusFieldText = "Resetting device";
                            applicationLayer.ZWaveSetDefault();
                            this.SupportedClasses.ClearEEPROMData();
                        }
                        else
                        {
                            notifyIcon.Visible = false;
                            Application.Exit();
                        }
                    }

                    // Done on every successful open so the module always reports itself as a
                    // static PC controller supporting controller replication.
                    applicationLayer.ZWaveSetNodeInformation(TRANSMIT_OPTION_ACK, (byte)GenericType.GENERIC_TYPE_STATIC_CONTROLLER, (byte)StaticController.SPECIFIC_TYPE_PC_CONTROLLER, new byte[] { (byte)cmdClass.COMMAND_CLASS_CONTROLLER_REPLICATION });
                    LoadData("Nodes copied from Z-Wave module");
                    // Version is read from ZWaveERTT.exe in the current directory; the minor part
                    // is shown with two digits, so 1.5 reads "Ver 1.05".
                    System.Diagnostics.FileVersionInfo fileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo("ZWaveERTT.exe");
                    this.Text = "ZWaveERTT Ver " + fileVersion.FileMajorPart.ToString(System.Globalization.CultureInfo.CurrentCulture) + "." + fileVersion.FileMinorPart.ToString("00", System.Globalization.CultureInfo.CurrentCulture);
                    ThreadSafe_labelStatusFieldText = "ZWave successfully loaded";

                }
                catch (Exception)
                {
                    ThreadSafe_labelStatusFieldText = "No Z-Wave Module on selected port";
                }
            }
            else
            {
                ThreadSafe_labelStatusFieldText = "Could not load ZWave";
            }
            EnableButtons(true, false);

        }

        /// <summary>
        /// Returns true when a port is open with a controller library. With closePort set, the old
        /// connection is closed first; with no portName, the saved registry port is tried and then
        /// each system port in order, stopping at the first that answers as a controller.
        /// </summary>
        private bool Open()
        {
            if (closePort)
            {
                applicationLayer.Close();
                closePort = false;
            }

            if (portName == null)
            {
                bool result = false;

                if (OurKey.GetValue(RegEntries.COMPORT.ToString()) != null)
                {
                    // A saved port that no longer answers falls through to the full scan below.
                    portName = (string)OurKey.GetValue(RegEntries.COMPORT.ToString());
                    result = FindLibrary();
                    if (result)
                    {
                        foreach (MenuItem m in menuPort.MenuItems)
                        {

                            if (m.Text == portName)
                                m.Checked = true;
                            else
                                m.Checked = false;
                        }
                    }
                }

                if (!result)
                {
                    // portName is left at each candidate in turn; on success the matching menu
                    // entry is checked and the scan stops.
                    foreach (string sp in portNames)
                    {
                        portName = sp;
                        result = FindLibrary();
                        if (result)
                        {
                            foreach (MenuItem m in menuPort.MenuItems)
                            {

                                if (m.Text == sp)
                                    m.Checked = true;
                                else
                                    m.Checked = false;
                            }
                            break;
                        }
                    }
                }
                return result;
            }
            else
                return FindLibrary();

        }

        /// <summary>
        /// Opens the port with the connection string, asks the module for its version and accepts
        /// it only when the library is a controller or static controller library; any other library
        /// or any exception closes the port and returns false, so Open can try the next port.
        /// </summary>
        private bool FindLibrary()
        {
            try
            {
                applicationLayer.Open("ZWaveRS232", PortStr());
                applicationLayer.ZWaveVersion();
                // lib and ver are kept for the Info dialog.
                lib = applicationLayer.LibraryType;
                ver = applicationLayer.LibraryVersion;
                if (lib == Library.ControllerLib || lib == Library.ControllerStaticLib)
                    return true;
                else
                {
                    applicationLayer.Close();
                    return false;
                }
            }
            catch
            {
                applicationLayer.Close();
                return false;
            }
        }

        private string PortStr()
        {
            StringBuilder portStr = new StringBuilder();
            portStr.Append("port=");
            // With portName "COM3" and the default rate, the result is
            // "port=\\.\COM3;baudrate=115200"; the \\.\ prefix is the Win32 device path form,
            // which also opens ports numbered above 9.
            portStr.Append(@"\\.\" + portName);
            portStr.Append(";baudrate=");
            portStr.Append(baudRate);
            return portStr.ToString();
        }

        /// <summary>
        /// Build and display the controllers type info
        /// </summary>
        public string SetControllerType()
        {
            //get nodes
            ctrlNodeInfo = applicationLayer.GetNode(controllerNode);

            string txt = "";
            // A secondary controller is labelled so regardless of SUC; otherwise a node-ID server
            // being present separates primary (this node is the SUC) from inclusion controllers.
            if (slaveController)
            {
                txt = "Secondary - ";
            }
            else
            {
                if (applicationLayer.NodeIdServerPresent)
                {
                    if (SUC == controllerNode)
                        txt = "Primary - ";
                    else
                        txt = "Inclusion - ";
                }
                else
                    txt = "Primary - ";
            }

            // Suffix only when this controller is the SUC: " SIS " if a node-ID server is present,
            // else " SUC " if the module reports being SUC. Controller 1 with SUC 1 and a server
            // gives "Primary -  SIS ".
            if (SUC == controllerNode)
            {
                if (applicationLayer.NodeIdServerPresent)
                    txt += " SIS ";
                else if (applicationLayer.ControllerIsSuc)
                    txt += " SUC ";
            }

            return txt;
        }

        private void UpdateEvent(object sender, UpdateEventArgs e)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new EventHandler<UpdateEventArgs>(UpdateEvent), new object[] { this, e });
                return;
            }

            // Re-reads controller state first; SUC is then replaced by the ID carried in the
            // event.
            string txt = LoadControllerData();

            switch (e.Status)
            {
                // A SUC update naming another node prefixes the role text with "New".
                case UPDATE_STATE_SUC_ID:
                    SUC = e.Id;
                    if (SUC == controllerNode)
                        labelControllerField.Text = txt + " NodeId " + controllerNode;
                    else
                        labelControllerField.Text = "New " + txt + " NodeId " + controllerNode;
                    break;

                // End of learn mode can change the whole network, so the complete list is
                // reloaded.
                case LEARN_MODE_DONE:
                    LoadData("Learn mode Done");
                    break;

                default:
                    break;
            }
            EnableButtons(true, false);
        }

        /// <summary>
        /// Load the data for the controller
        /// </summary>
        /// <returns></returns>
        public string LoadControllerData()
        {
            string txt = "";

            // The three queries fill slaveController, homeId, controllerNode and SUC, which
            // SetControllerType and EnableButtons read afterwards.
            applicationLayer.ZWaveGetControllerCapabilities(out slaveController);
            applicationLayer.ZWaveMemoryGetId(out homeId, out controllerNode);
            SUC = applicationLayer.ZWaveGetSucNodeId();

            txt = SetControllerType();

            labelControllerField.Text = txt + "NodeId " + controllerNode;
            // Home ID shown as eight hex digits; 0x1A2B becomes "00001A2B".
            labelHomeIDField.Text = homeId.ToString("X", System.Globalization.CultureInfo.CurrentCulture).PadLeft(8, '0');

            return txt;
        }

        /// <summary>
        /// Load the nodes in the network for the controller
        /// </summary>
        public void LoadNodesForController()
        {
            // clear list of nodes
            listViewNodes.Items.Clear();

            // go from first to last node
            nodes = applicationLayer.GetAllNodes();

            // Start values sit at opposite ends of the byte range so the loop can narrow them.
            startNode = 0xFF;
            endNode = 0;
            for (int i = 0; i < nodes.Length; i++)
            {
                AddNodeToListView(nodes[i]);

                //find nodes.
                if (i > endNode)
                    endNode = nodes[i].Id;

                if (i < startNode)
                    startNode = nodes[i].Id;
            }
        }

        /// <summary>
        /// Delegates used to re-run these methods on the form thread through Invoke.
        /// </summary>
        private delegate void StringDelegate(string text);
        private delegate string StringVoidDelegate();
        private delegate void TextDelegate(string text);
        private delegate void TwoBooleansDelegate(bool bEnabled, bool bAbortEnabled);

        /// <summary>
        /// Reloads controller details and the node list, then shows txt as the status; callable
        /// from any thread because it re-invokes itself on the form thread.
        /// </summary>
        private void LoadData(string txt)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new StringDelegate(LoadData), new object[] { txt });
                return;
            }

            listViewNodes.Items.Clear();

            LoadControllerData();
            LoadNodesForController();
            Update_labelStatusFieldText(txt);

        }

        /// <summary>
        /// Add node to list view
        /// </summary>
        /// <param name="node">The node to add</param>
        public void AddNodeToListView(Node node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            // Columns are node ID, device type, status and error count; the ID is three digits, so
            // node 7 shows as "007". Status and errors stay empty until a test fills them.
            itemString = new string[4];
            itemString[0] = node.Id.ToString("000", System.Globalization.CultureInfo.CurrentCulture);
            try
            {
                // Throws for a generic type it cannot name; the catch then shows the raw number.
                itemString[1] = dev.WriteGenericDeviceClass((GenericType)node.Generic);
            }
            catch
            {
                itemString[1] = "Unknown Generic: " + node.Generic.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            finally
            {
                // The finally block runs whether or not the name lookup threw, so every node still
                // gets a row.
                if (node.SupportedCmdClasses != null)
                {
                    // Classes reported by the node are cached; a node without a list gets the
                    // cached one, so lists survive reloads.
                    foreach (byte cmdClass in node.SupportedCmdClasses)
                        SupportedClasses.Store(node.Id, cmdClass);
                }

                else
                {
                    node.SupportedCmdClasses = SupportedClasses.CmdClasses(node.Id);
                }

                // A capability of 0 is taken as not yet read, so the protocol info is fetched and
                // its capability, security and reserved fields copied over.
                if (node.Capability == 0)
                {
                    Node tmpNode = applicationLayer.ZWaveGetNodeProtocolInfo(node.Id);
                    node.Capability = tmpNode.Capability;
                    node.Security = tmpNode.Security;
                    node.Reserved = tmpNode.Reserved;
                }

                // Binary sensors that are listening nodes get " Listening" added to the type text.
                if (node.Generic == (byte)GenericType.GENERIC_TYPE_SENSOR_BINARY && node.IsNodeListening())
                    itemString[1] = dev.WriteGenericDeviceClass((GenericType)node.Generic) + " Listening";
                ListViewItem item = new ListViewItem(itemString);
                // The row also keeps the node ID in its Tag.
                item.Tag = node.Id;

                // An existing row for the same ID is removed first, so a node is never listed
                // twice.
                foreach (ListViewItem i in listViewNodes.Items)
                {
                    if (node.Id == Convert.ToByte(i.SubItems[0].Text, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        listViewNodes.Items.Remove(i);
                        break;
                    }
                }
                listViewNodes.Items.Add(item);
            }
        }

        private void buttonAddNode_Click(object sender, EventArgs e)
        {
            // While waiting for a device, only Abort stays enabled; AddNodeEvent or Abort enables
            // the rest again.
            EnableButtons(false, true);
            NodeStatus NodeStatus = applicationLayer.ZWaveAddNodeToNetwork(Mode.NodeAny);

            if (NodeStatus == NodeStatus.LearnReady)
            {
                ThreadSafe_labelStatusFieldText = "Press button on Node to include";
            }
            else
            {
                // Any status other than LearnReady ends the attempt at once.
                ThreadSafe_labelStatusFieldText = "Device is not ready";
                EnableButtons(true, false);
            }
        }

        private void AddNodeEvent(object sender, AddNodeEventArgs e)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new EventHandler<AddNodeEventArgs>(AddNodeEvent), new object[] { this, e });
                return;
            }
            // A node event carries the included node; its class list is copied into a fresh
            // protocol-info Node kept in the node field.
            if (e.Node != null)
            {
                // Done on an event from something other than AddNodeToNetwork means the
                // learn-mode path finished, so learn mode is ended.
                if ((e.Command!= DataFrame.CommandType.CmdZWaveAddNodeToNetwork) && (e.NodeStatus == NodeStatus.Done))
                    applicationLayer.ZWaveStopLearnMode();

                if (e.Node.SupportedCmdClasses != null)
                {
                    byte[] cmdClasses = e.Node.SupportedCmdClasses;
                    byte nodeId = e.Node.Id;
                    node = applicationLayer.ZWaveGetNodeProtocolInfo(nodeId);
                    node.SupportedCmdClasses = new byte[cmdClasses.Length];
                    for (byte i = 0; i < cmdClasses.Length; i++)
                        node.SupportedCmdClasses[i] = cmdClasses[i];
                }
            }

            if (e.Node != null)
            {
                StringBuilder content = new StringBuilder();
                content.Append("Node ");
                content.Append(e.Node.Id);
                content.Append(" added");
                content.Append(" (Generic ");
                content.Append(e.Node.Generic);
                content.Append(')');

                ThreadSafe_labelStatusFieldText = content.ToString();
            }
            // The whole list is reloaded so the new node and any changed controller data appear.
            LoadData("Done");
            // Events that come from the add-node command leave the buttons in their waiting state;
            // other sources end the operation here.
            if (e.Command!= DataFrame.CommandType.CmdZWaveAddNodeToNetwork)
                EnableButtons(true, false);
        }

        private void buttonResetNode_Click(object sender, EventArgs e)
        {
            // Same waiting pattern as adding: only Abort enabled until RemoveNodeEvent or Abort.
            EnableButtons(false, true);

            NodeStatus NodeStatus = applicationLayer.ZWaveRemoveNodeFromNetwork(Mode.NodeAny);
            if (NodeStatus == NodeStatus.LearnReady)
            {
                ThreadSafe_labelStatusFieldText = "Press button on Node to reset";
            }
            else
            {
                // On failure the status enum's name is shown as the message.
                ThreadSafe_labelStatusFieldText = NodeStatus.ToString();
                EnableButtons(true, false);
            }
        }

        /// <summary>
        /// Drops the node's row and its cached command classes.
        /// </summary>
        private void RemoveNode(byte nodeID)
        {
            // Remove the node from the listview
            bool foundAndRemoved = true;
            foreach (ListViewItem i in listViewNodes.Items)
            {
                if (nodeID == Convert.ToByte(i.SubItems[0].Text, System.Globalization.CultureInfo.CurrentCulture))
                {
                    foundAndRemoved = false;
                    listViewNodes.Items.Remove(i);
                    ThreadSafe_labelStatusFieldText = "Node " + nodeID.ToString(System.Globalization.CultureInfo.CurrentCulture) + " removed";
                }
            }
            // Cache entry is dropped whether or not a row was found.
            SupportedClasses.RemoveNode(nodeID);
            if (foundAndRemoved)
                ThreadSafe_labelStatusFieldText = "Node removed.";
        }

        private void RemoveNodeEvent(object sender, RemoveNodeEventArgs e)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new EventHandler<RemoveNodeEventArgs>(RemoveNodeEvent), new object[] { this, e });
                return;
            }

            // Unless the event came from the add-node command, learn mode is ended before the
            // result is shown.
            if (e.Command != DataFrame.CommandType.CmdZWaveAddNodeToNetwork)
                applicationLayer.ZWaveStopLearnMode();

            if (e.Node != null)
            {
                RemoveNode(e.Node.Id);

                StringBuilder content = new StringBuilder();
                content.Append("Node ");
                content.Append(e.Node.Id);
                content.Append(" removed");
                content.Append(" (Generic ");
                content.Append(e.Node.Generic);
                content.Append(')');

                ThreadSafe_labelStatusFieldText = content.ToString();
                // Clears the node last stored by AddNodeEvent.
                node = null;
            }
            if (e.Command != DataFrame.CommandType.CmdZWaveAddNodeToNetwork)
                EnableButtons(true, false);
        }

        private void Update_labelStatusFieldText(string text)
        {
            // Invoke waits, so a caller on another thread returns only after the label holds the
            // new text.
            if (labelStatusField.InvokeRequired)
            {
                labelStatusField.Invoke(new StringDelegate(Update_labelStatusFieldText), new object[] { text });
            }
            else
            {
                labelStatusField.Text = text;
            }
        }

        private string Get_labelStatusFieldText()
        {
            if (labelStatusField.InvokeRequired)
            {
                // Reads the text on the form thread and hands it back to the calling thread.
                return (string)labelStatusField.Invoke(new StringVoidDelegate(Get_labelStatusFieldText));
            }
            return labelStatusField.Text;
        }

        /// <summary>
        /// Lets any thread read or set the status text without checking which thread it is on.
        /// </summary>
        private string ThreadSafe_labelStatusFieldText
        {
            get
            {
                return Get_labelStatusFieldText();
            }
            set
            {
                Update_labelStatusFieldText(value);
            }
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
            // lib and ver come from FindLibrary; the chip revision shows two digits, and
            // Convert.ToString turns a null port name into an empty string.
            Info dlg = new Info(lib.ToString(), ver.ToString(), applicationLayer.ChipType().ToString(), applicationLayer.ChipRev().ToString("00", System.Globalization.CultureInfo.CurrentCulture), Convert.ToString(portName).ToUpper(System.Globalization.CultureInfo.CurrentCulture), Convert.ToString(baudRate));
            dlg.ShowDialog();
        }

        /// <summary>
        /// Resets the module to default, clears the class cache so no old entries remain, then
        /// reloads everything before enabling buttons.
        /// </summary>
        private void buttonResetController_Click(object sender, EventArgs e)
        {
            EnableButtons(false, false);

            ThreadSafe_labelStatusFieldText = "Resetting Controller";
            applicationLayer.ZWaveSetDefault();
            this.SupportedClasses.ClearEEPROMData();
            LoadData("Controller reset");
            EnableButtons(true, false);
        }

        #endregion
        /// <summary>
        /// Advertises the PC controller identity with replication support, then enters learn mode;
        /// a false result from ZWaveSetLearnMode re-enables the buttons at once.
        /// </summary>
        private void buttonReceive_Click(object sender, EventArgs e)
        {
            EnableButtons(false, true);

            applicationLayer.ZWaveSetNodeInformation(TRANSMIT_OPTION_ACK, (byte)GenericType.GENERIC_TYPE_STATIC_CONTROLLER, (byte)StaticController.SPECIFIC_TYPE_PC_CONTROLLER, new byte[] { (byte)cmdClass.COMMAND_CLASS_CONTROLLER_REPLICATION });//enable reciv. node should be in function!);

            ThreadSafe_labelStatusFieldText = "Replication receive started";
            bool status = applicationLayer.ZWaveSetLearnMode(true);

            if (!status)
            {
                ThreadSafe_labelStatusFieldText = "Replication Receive Failed";
                EnableButtons(true, false);
            }
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Learn or inclusion mode is stopped first, then the list is reloaded to reflect
            // whatever finished before the abort.
            applicationLayer.ZWaveStopLearnMode();
            LoadData("Operation Aborted by user");
            EnableButtons(true, false);
        }

        /// <summary>
        /// Verify the NodeInfo stored in the ZW module
        /// Verifies the consistency between ZW module and PC application
        /// </summary>
        /// <returns>true if a Controller type of check is OK</returns>
        public bool VerifyNodeInfo()
        {
            bool retVal = false;
            // Fills homeId and controllerNode as a side effect, which later calls rely on.
            TXStatus status = applicationLayer.ZWaveMemoryGetId(out homeId, out controllerNode);

            if (status == TXStatus.CompleteOk)
            {
                // Node ID 0 or a node the layer cannot find counts as not verified.
                if (controllerNode != 0)
                {
                    Node node = applicationLayer.GetNode(controllerNode);
                    if (node != null)
                    {
                        // Accepts a static controller whose specific type is at most the PC
                        // controller value.
                        if (node.Generic == (byte)GenericType.GENERIC_TYPE_STATIC_CONTROLLER
                            && node.Specific <= (byte)StaticController.SPECIFIC_TYPE_PC_CONTROLLER)
                            retVal = true;
                    }
                }

            }
            else
            {
                // A failed read is an exception rather than false, so Setup reports it as no
                // module instead of offering a reset.
                throw new Exception("Unable to Verify homeID in VerifyNodeInfo()!");
            }
            return retVal;
        }

        /// <summary>
        /// Sets every operation button to bEnabled and Abort to bAbortEnabled; the Stop button
        /// takes the opposite of bEnabled, so it is usable only while the others are off.
        /// </summary>
        private void EnableButtons(bool bEnabled, bool bAbortEnabled)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new TwoBooleansDelegate(EnableButtons), new object[] { bEnabled, bAbortEnabled });
                return;
            }

            // If this is a slave, don't allow add and reset.
            buttonAbort.Enabled = bAbortEnabled;
            // A secondary controller can never include or exclude nodes.
            this.buttonResetNode.Enabled = slaveController ? false : bEnabled;
            this.buttonAddNode.Enabled = slaveController ? false : bEnabled;
            this.buttonReplReceive.Enabled = bEnabled;
            this.buttonResetCtrl.Enabled = bEnabled;
            buttonInfo.Enabled = bEnabled;

            buttonStart100.Enabled = bEnabled;
            buttonStart1000.Enabled = bEnabled;
            buttonStart100000.Enabled = bEnabled;
            buttonStartForever.Enabled = bEnabled;
            buttonStop.Enabled = !bEnabled;
            buttonExit.Enabled = bEnabled;
        }

        private void labelStatusFieldUpdater(string text)
        {
            if (labelStatusField.InvokeRequired)
            {
                // BeginInvoke followed by EndInvoke waits for the update just as Invoke would.
                IAsyncResult result = labelStatusField.BeginInvoke(new TextDelegate(labelStatusFieldUpdater), text);
                labelStatusField.EndInvoke(result);
            }
            else
            {
                labelStatusField.Text = text;
            }
        }

        private void ApplicationCommandEvent(object sender, ApplicationCommandEventArgs e)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new EventHandler<ApplicationCommandEventArgs>(ApplicationCommandEvent), new object[] { this, e });
                return;
            }

            // Payloads of two bytes or fewer are ignored apart from re-enabling the buttons.
            if (e.GetPacket.Length > 2)
            {
                byte rxStatus = e.GetPacket.GetPayload()[(int)FramePayload.Index.RxStatus];
                byte srcNode = e.GetPacket.GetPayload()[(int)FramePayload.Index.SrcNode];
                byte cmd_len = e.GetPacket.GetPayload()[(int)FramePayload.Index.CmdLen]; // Command length parameter

                byte[] cmd_data = null;
                cmdClass cmdC = cmdClass.COMMAND_CLASS_NON_INTEROPERABLE;
                byte cmd = 0x00; // class commandclasSpecific command

                // The command data is copied out of the payload; its first byte is the command
                // class and its second, when present, the command.
                if (cmd_len > 0)
                {
                    cmd_data = new byte[cmd_len];
                    for (int i = 0; i < cmd_len; i++)
                        cmd_data[i] = e.GetPacket.GetPayload()[(int)FramePayload.Index.CmdData + i];
                    
                    try
                    {
                        cmdC = (cmdClass)cmd_data[(int)ZW_class.CmdDataIndex.CmdClass];
                    }
                    catch
                    { }
                    
                    if (cmd_data.Length > 1)
                        cmd = cmd_data[(int)ZW_class.CmdDataIndex.Cmd];
                }

                string strCastType = "Unknown frametype";
                ReceiveStatus rxStatusType = (ReceiveStatus)rxStatus;

                // Masking with 0x0C picks the cast type: 0x00 single, 0x04 broad, 0x08 multi. A
                // status of 0x05 masks to 0x04, broadcast; 0x0C matches none and keeps "Unknown
                // frametype".
                if ((rxStatusType & (ReceiveStatus)RECEIVE_STATUS_TYPE_MASK) == (ReceiveStatus)RECEIVE_STATUS_TYPE_SINGLE)
                    strCastType = "singlecast";
                else if ((rxStatusType & (ReceiveStatus)RECEIVE_STATUS_TYPE_MASK) == (ReceiveStatus)RECEIVE_STATUS_TYPE_BROAD)
                    strCastType = "broadcast";
                else if ((rxStatusType & (ReceiveStatus)RECEIVE_STATUS_TYPE_MASK) == (ReceiveStatus)RECEIVE_STATUS_TYPE_MULTI)
                    strCastType = "multicast";

                //Handle replication command
                try
                {
                    byte groupId, nodeId, sceneId;
                    string sceneName, groupName;

                    // Only the controller replication class is handled; frames of any other class
                    // are ignored.
                    switch (cmdC)
                    {
                        case cmdClass.COMMAND_CLASS_CONTROLLER_REPLICATION:
                            // Group and node IDs are read from fixed offsets behind the start of
                            // the command data.
                            groupId = e.GetPacket.GetPayload()[(int)FramePayload.Index.CmdData + (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplGrpId];
                            nodeId = e.GetPacket.GetPayload()[(int)FramePayload.Index.CmdData + (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplNodeId];

                            switch ((cmdCtrlReplicationTransfer.cmds)cmd)
                            {
                                case cmdCtrlReplicationTransfer.cmds.CTRL_REPLICATION_TRANSFER_GROUP:
                                    ThreadSafe_labelStatusFieldText = "ACH - TRANSFER_GROUP (" + strCastType + ") Group " + groupId + " Node " + nodeId;
                                    break;
                                case cmdCtrlReplicationTransfer.cmds.CTRL_REPLICATION_TRANSFER_GROUP_NAME:
                                    // The name starts where the node ID stands in a group frame
                                    // and runs to the end of the command data.
                                    groupName = System.Text.Encoding.ASCII.GetString(cmd_data, (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplNodeId, cmd_data.Length - (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplNodeId);
                                    ThreadSafe_labelStatusFieldText = "ACH - TRANSFER_GROUP_NAME (" + strCastType + ") Group " + groupId + " '" + groupName + "'";
                                    break;
                                case cmdCtrlReplicationTransfer.cmds.CTRL_REPLICATION_TRANSFER_SCENE:
                                    // Only a scene frame carries the level; a group frame ends at the node ID.
                                    sceneId = e.GetPacket.GetPayload()[(int)FramePayload.Index.CmdData + (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplSceneNodeId];
                                    ThreadSafe_labelStatusFieldText = "ACH - TRANSFER_SCENE (" + strCastType + ") Scene " + groupId + " Node " + nodeId + " Level " + sceneId;
                                    break;
                                case cmdCtrlReplicationTransfer.cmds.CTRL_REPLICATION_TRANSFER_SCENE_NAME:
                                    // Same layout as the group name: the text starts at the
                                    // node-ID offset and runs to the end of the data.
                                    sceneName = System.Text.Encoding.ASCII.GetString(cmd_data, (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplNodeId, cmd_data.Length - (int)cmdCtrlReplicationTransfer.FrameIndex.serialAPIReplNodeId);
                                    ThreadSafe_labelStatusFieldText = "ACH - TRANSFER_SCENE_NAME (" + strCastType + ") Scene " + groupId + " '" + sceneName + "'";
                                    break;
                                default:
                                    ThreadSafe_labelStatusFieldText = "ACH - Unknown (" + strCastType + ") CONTROLLER_REPLICATION command " + cmd.ToString();
                                    break;
                            }
                            // Called after every replication command, known or unknown, so the
                            // module can carry on with the transfer.
                            applicationLayer.ZWaveReplicationReceiveComplete();
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ThreadSafe_labelStatusFieldText = "Invalid data received" + ex.Message;
                }
            }
            EnableButtons(true, false);
        }

        private void UnknownCommandEvent(object sender, UnknownCommandEventArgs e)
        {
            // Shows the first payload byte; the status property marshals itself, so no thread
            // check is needed here.
            ThreadSafe_labelStatusFieldText = "Uknown Command received:" + e.GetPacket.GetPayload()[0];
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Same sequence as buttonResetController_Click: reset to default, clear the class cache,
        /// reload.
        /// </summary>
        private void buttonResetCtrl_Click(object sender, EventArgs e)
        {
            EnableButtons(false, false);

            ThreadSafe_labelStatusFieldText = "Resetting Controller";
            applicationLayer.ZWaveSetDefault();
            this.SupportedClasses.ClearEEPROMData();
            LoadData("Controller reset");
            EnableButtons(true, false);
        }

        private void buttonReplReceive_Click(object sender, EventArgs e)
        {
            EnableButtons(false, true);

            // The controller must advertise replication support before learn mode so the transfer
            // can be received; a successful start waits for later events to re-enable the buttons.
            applicationLayer.ZWaveSetNodeInformation(TRANSMIT_OPTION_ACK, (byte)GenericType.GENERIC_TYPE_STATIC_CONTROLLER, (byte)StaticController.SPECIFIC_TYPE_PC_CONTROLLER, new byte[] { (byte)cmdClass.COMMAND_CLASS_CONTROLLER_REPLICATION });//enable reciv. node should be in function!);
            ThreadSafe_labelStatusFieldText = "Replication receive started";
            bool status = applicationLayer.ZWaveSetLearnMode(true);

            if (!status)
            {
                ThreadSafe_labelStatusFieldText = "Replication Receive Failed";
                EnableButtons(true, false);
            }
        }

        #region Test
        private void buttonStart100_Click(object sender, EventArgs e)
        {
            iMax = 100;
            SetupConfiguration();
        }

        private void buttonStart1000_Click(object sender, EventArgs e)
        {
            iMax = 1000;
            SetupConfiguration();
        }

        private void buttonStart100000_Click(object sender, EventArgs e)
        {
            iMax = 100000;
            SetupConfiguration();
        }

        private void buttonStartForever_Click(object sender, EventArgs e)
        {
            // 65535 is not a real count: Run and TestEvent skip their limit checks for it.
            iMax = 65535;
            SetupConfiguration();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Only acts when a test thread was ever started.
            if (runThread != null)
            {
                StopThread();
                TestHasCompleted();
            }
        }
        #endregion

        #region Run CtrlMeta and Run9603 use the same End Stuffs so Putting it in a fct (1609A)

        /// <summary>
        /// Sets Stop, repeats the test call with command 0x00 and the running test's settings,
        /// writes the log footer and reports completion.
        /// </summary>
        private void StopTest()
        {
            Stop = true;
            applicationLayer.ZWaveTest(0x00, txDelay, txPayloadLen, iMax, this.txOption, (byte)testnodemask.Length, testnodemask);
            FillFooter();
            TestHasCompleted();
        }
        #endregion

        private void TestEvent(object sender, TestEventArgs e)
        {
            if (!formThread.Equals(Thread.CurrentThread))
            {
                Invoke(new EventHandler<TestEventArgs>(TestEvent), new object[] { this, e });
                return;
            }

            // After Stop, every further event only repeats the command 0x00 call; nothing more is
            // counted.
            if (Stop)
            {
                applicationLayer.ZWaveTest(0x00, txDelay, txPayloadLen, iMax, this.txOption, (byte)testnodemask.Length, testnodemask);
                return;
            }

            // Events whose state is not 0x02 end a round: the test stops when the limit is
            // reached, otherwise StartNewFile rolls the log and starts RunMeta again.
            if (e.GetState != 0x02)
            {
                if ((packetsSend >= iMax) && (iMax != 65535))
                    StopTest();
                else
                    StartNewFile();
                return;
            }

            // Each state 0x02 event counts one send, and a CompleteOk status also counts one
            // acknowledged packet.
            if ((packetsSend < iMax) || (iMax == 65535))
            {
                packetsSend++;
                LabelPSendUpdate(packetsSend.ToString(System.Globalization.CultureInfo.CurrentCulture));
                if (e.Status == (byte)TXStatus.CompleteOk)
                {
                    packetSendSuccess++;
                    LabelPRecvUpdate(packetSendSuccess.ToString(System.Globalization.CultureInfo.CurrentCulture));
                }
                this.Invoke(new DisplayStatusDelegate(delegate(byte nodeID, TXStatus res)
                {
                    DisplayStatus(e.NodeId, (TXStatus)e.Status);
                }), new object[] { e.NodeId, (TXStatus)e.Status });
                noOfRuns++;
            }

            else
                StopTest();
        }

        // Test
        private void SetupConfiguration()
        {
            // A new zeroed mask for each run, so nodes from an earlier test are not carried over.
            testnodemask = new byte[29];

            DialogResult result; 
            // Turning off retransmission needs confirmation; Cancel returns before any setting,
            // counter or file is touched.
            if (cBoxRetransmission.Checked)
                retransmission = true;
            else
            {
                result = MessageBox.Show(this, "WARNING: By disabling re-transmission you are about to make simulations of your Z-Wave communication\n\n" +
                "that differs from the way an operational Z-Wave Network functions. In an ordinary Z-Wave Network\n\n" +
                "every command is re-transmitted up to 2 times if necessary. Please consult the User's Guide to the\n\n" +
                "Z-Wave Reliability Test Tool for more information. Press OK to continue\n\n", "Enhanced Reliability Test Tool",
                  MessageBoxButtons.OKCancel);

                if (result == DialogResult.Cancel)
                    return;
                retransmission = false;
            }

            if (radioButtonBasicSet0.Checked)
                iMode = 0;
            else if (radioButtonBasicSet255.Checked)
                iMode = 1;
            else if (radioButtonBasicSet0255.Checked)
                iMode = 2;
            else
                iMode = 0;

            // Acknowledge is always requested; auto-route goes with retransmission, no-retransmit
            // without it, and low power is added when checked.
            this.txOption = TXOption.TransmitOptionAcknowledge;
            if (retransmission)
                this.txOption |= TXOption.TransmitOptionAutoRoute;
            else
                this.txOption |= TXOption.TransmitOptionNoRetransmit;
            if (cBoxLowPower.Checked)
                this.txOption |= TXOption.TransmitOptionLowPower;

            // Rolls any existing log.txt aside before the new header is written.
            WriteLogFile();

            nodeList.Clear();

            // With no row selected every listed node is targeted; otherwise only the selected
            // ones, and selecting the controller just shows a message.
            if (listViewNodes.SelectedItems.Count == 0)
            {
                foreach (ListViewItem l in listViewNodes.Items)
                {
                    byte theNode = Convert.ToByte(l.Text, System.Globalization.CultureInfo.CurrentCulture);
                    Node nodeTmp = applicationLayer.GetNode(theNode);
                    if (theNode != controllerNode)
                        nodeList.Add(theNode);
                    // Status and error columns are zeroed so DisplayStatus can parse and add to
                    // them.
                    l.SubItems[2].Text = "0";
                    l.SubItems[3].Text = "0";
                    // Mask bits are set only for module-driven tests, and only for listening nodes
                    // when that option is checked.
                    if (checkEmbeddedCtrl.Checked)
                        if (!checkBoxTxOnlyListening.Checked || (checkBoxTxOnlyListening.Checked && nodeTmp.IsNodeListening()))
                            testnodemask[(theNode - 1) >> 3] |= (byte)(1 << ((theNode - 1) & 0x07));
                }
            }
            else
            {
                foreach (ListViewItem item in listViewNodes.SelectedItems)
                {
                    byte theNode = Convert.ToByte(item.Text, System.Globalization.CultureInfo.CurrentCulture);
                    Node nodeTmp = applicationLayer.GetNode(theNode);
                    if (theNode == controllerNode)
                        labelStatusFieldUpdater("Can not send command to itself.");
                    else
                        nodeList.Add(theNode);
                    item.SubItems[2].Text = "0";
                    item.SubItems[3].Text = "0";

                    if (checkEmbeddedCtrl.Checked)
                        if (!checkBoxTxOnlyListening.Checked || (checkBoxTxOnlyListening.Checked && nodeTmp.IsNodeListening()))
                            testnodemask[(theNode - 1) >> 3] |= (byte)(1 << ((theNode - 1) & 0x07));
                }
            }

            // Counters start fresh; noOfRuns starts at 1 because Run compares it with iMax times
            // the node count after each send.
            Stop = false;
            logNoOfErrors = 0;
            noOfRuns = 1;
            page = 1;
            packetsSend = 0;
            packetSendSuccess = 0;
            packetUARTErrors = 0;
            labelPSend.Text = labelPRecv.Text = labelPUARTErrors.Text = "0";
            // With 3 target nodes, pending log text is written every 300 sends.
            backup = nodeList.Count * 100;
            // Empty boxes keep the delay and payload length from the previous run.
            if (textBoxPayLoadLength.Text != "")
                txPayloadLen = Convert.ToByte(textBoxPayLoadLength.Text, System.Globalization.CultureInfo.CurrentCulture);
            if (textBoxTxDelay.Text != "")
                txDelay = Convert.ToByte(textBoxTxDelay.Text, System.Globalization.CultureInfo.CurrentCulture);

            FillHeader();
            ThreadSafe_labelStatusFieldText = "Test has started";
            // Without module control testCmd is left unchanged because Run does not use it.
            if (checkEmbeddedCtrl.Checked)
                testCmd = checkSendDataMeta.Checked ? 2 : 1;	// 1=ZW_Send_Test_Frame, 2=ZW_Send_Test_Frame_Meta
            EnableButtons(false, false);

            // Both events are cleared before the thread starts so a stop signal from an earlier
            // test cannot end this one at once.
            EventStop.Reset();
            EventStopped.Reset();
            runThread = new Thread(new ThreadStart(this.RunThreadFunction));
            runThread.Name = "ERTT Thread";
            runThread.Start();
        }

        public delegate void DelegatePRString(string s);

        /// <summary>
        /// BeginInvoke does not wait, so the sending loop is not held up by label updates.
        /// </summary>
        private void LabelPSendUpdate(string text)
        {
            labelPSend.BeginInvoke(new StringDelegate(delegate(string s) { labelPSend.Text = text; }), new object[] { text });
        }


        public delegate void DelegatePSString(string s);

        public delegate void DelegateThreadFinished(int packetSend, int packetSucced);

        private void LabelPRecvUpdate(string text)
        {
            labelPRecv.BeginInvoke(new StringDelegate(delegate(string s) { labelPRecv.Text = text; }), new object[] { text });
        }

        private void LabelPUARTUpdate(string text)
        {
            labelPUARTErrors.BeginInvoke(new StringDelegate(delegate(string s) { labelPUARTErrors.Text = text; }), new object[] { text });
        }
        #region Run
        /// <summary>
        /// When logging, writes a header line of twelve tabs, "No", one "Node n" column per target
        /// and "Total Errors", then starts the first data line in st with a timestamp.
        /// </summary>
        private void FillHeader()
        {
            if (cBoxLogToFile.Checked)
            {
                st = new StringBuilder();
                st.Append("\t\t\t\t\t\t\t\t\t\t\t\t");
                st.Append("No");
                st.Append("\t");

                foreach (byte node in nodeList)
                {
                    st.Append("\t");
                    st.Append("Node ");
                    st.Append(node);
                }
                st.Append("\t");
                st.Append("Total Errors");

                debugLog.Write(st.ToString());
                st.Remove(0, st.Length);
                st.Append(LogDate);
            }
        }

        /// <summary>
        /// With module control the thread only issues one ZWaveTest call and ends; results then
        /// arrive through TestEvent. Otherwise it runs the whole send loop.
        /// </summary>
        private void RunThreadFunction()
        {
            if (this.checkEmbeddedCtrl.Checked)
                RunMeta();
            else
                Run();
        }
        #endregion

        #region LogFile
        private void WriteLogFile()
        {
            try
            {
                if (cBoxLogToFile.Checked)
                {
                    // An existing log.txt is copied to a name built as DD-MM-HH_mm_ss.txt from the
                    // current time and then deleted, so each test starts a fresh log.
                    FileInfo fi = new FileInfo("log.txt");
                    if (fi.Exists)
                    {
                        //FileRoll
                        StringBuilder sb = new StringBuilder();
                        sb.Append(System.DateTime.Now.Day.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                        sb.Append("-");
                        sb.Append(System.DateTime.Now.Month.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                        sb.Append("-");
                        sb.Append(System.DateTime.Now.Hour.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                        sb.Append("_");
                        sb.Append(System.DateTime.Now.Minute.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                        sb.Append("_");
                        sb.Append(System.DateTime.Now.Second.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                        sb.Append(".txt");

                        fi.CopyTo(sb.ToString());
                        fi.Delete();
                    }
                    debugLog = new Logging();
                }
            }

            catch (Exception e)
            {
                MessageBox.Show(e.Message + " Could not make log file.");
            }
        }

        private void StartNewFile()
        {
            // Options are rebuilt from the current check boxes, so changes made during a test take
            // effect on the next round.
            this.txOption = TXOption.TransmitOptionAcknowledge;
            if (retransmission)
                this.txOption |= TXOption.TransmitOptionAutoRoute;
            else
                this.txOption |= TXOption.TransmitOptionNoRetransmit;
            if (cBoxLowPower.Checked)
                this.txOption |= TXOption.TransmitOptionLowPower;

            // Pending text is written before the roll so it stays in the file being closed.
            if (cBoxLogToFile.Checked)
                debugLog.Write(st.ToString());

            WriteLogFile();
            // The page marker is written only when logging is on.
            if (cBoxLogToFile.Checked)
                debugLog.Write("Continued Page " + page.ToString(System.Globalization.CultureInfo.CurrentCulture));
            // The first marker reads "Continued Page 1"; page is increased afterwards.
            page++;
            FillHeader();

            if (checkEmbeddedCtrl.Checked)
                RunMeta();
            else
                Run();
        }
        #endregion

        #region run
        /// <summary>
        /// Start ZWave reliability test.
        /// </summary>
        private void RunMeta()
        {
            // Passes the whole node mask at once; the module then runs the sends and reports each
            // one through TestEvent.
            applicationLayer.ZWaveTest((byte)testCmd, txDelay, txPayloadLen, iMax, this.txOption, (byte)testnodemask.Length, testnodemask);
        }
        #endregion
        private delegate void DisplayStatusDelegate(byte nodeID, TXStatus res);
        /// <summary>
        /// Updates the node's row with the result and, when logging, adds the result to the pending
        /// log line. Runs on the form thread, because Run and TestEvent reach it through Invoke.
        /// </summary>
        private void DisplayStatus(byte nodeID, TXStatus res)
        {
            if (cBoxLogToFile.Checked)
            {
                st.Append("\t");
                st.Append(noOfRuns.ToString(System.Globalization.CultureInfo.CurrentCulture));
                st.Append("\t");
            }

            // A row matches when any of its columns equals the ID in three-digit form.
            foreach (ListViewItem l in listViewNodes.Items)
            {
                foreach (ListViewItem.ListViewSubItem lvi in l.SubItems)
                {
                    if (lvi.Text == nodeID.ToString("000", System.Globalization.CultureInfo.CurrentCulture))
                    {
                        // The status column shows the TXStatus number of the last send.
                        l.SubItems[2].Text = ((byte)res).ToString(System.Globalization.CultureInfo.CurrentCulture);
                        // Any result other than 0x00 (CompleteOk) counts as an error, both in the
                        // row's Errors column and in the pass total logged to file.
                        if (res != TXStatus.CompleteOk)
                        {
                            int errors = int.Parse(l.SubItems[3].Text, System.Globalization.CultureInfo.CurrentCulture);
                            errors++;
                            l.SubItems[3].Text = errors.ToString(System.Globalization.CultureInfo.CurrentCulture);

                            logNoOfErrors++;
                        }

                        if (cBoxLogToFile.Checked)
                        {
                            st.Append("\t\t");
                            byte statusRes = Convert.ToByte(res, System.Globalization.CultureInfo.CurrentCulture);
                            st.Append(statusRes);
                            st.Append("\t\t");

                            // At every multiple of the node count, for example sends 3, 6 and 9
                            // with three nodes, the pass's error total is appended and reset, and
                            // a new line with a timestamp begins unless a flush follows.
                            if ((packetsSend % nodeList.Count) == 0)
                            {
                                st.Append("\t\t");
                                st.Append(logNoOfErrors.ToString(System.Globalization.CultureInfo.CurrentCulture));
                                logNoOfErrors = 0;
                                if ((packetsSend % backup) != 0)
                                {
                                    st.Append('\n');
                                    st.Append(LogDate);
                                }
                            }

                            // Every backup sends the pending text is written to the log and
                            // restarted with a timestamp.
                            if (((packetsSend % backup) == 0))
                            {
                                debugLog.Write(st.ToString());
                                st.Remove(0, st.Length);
                                st.Append(LogDate);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PC-driven test loop on the worker thread: each pass picks one frame and sends it to
        /// every node in nodeList, updating counters and rows per send, until Stop is set or
        /// EventStop is seen. An empty nodeList skips the loop, so the test completes at once.
        /// </summary>
        public void Run()
        {
            while (!Stop && nodeList.Count > 0)
            {
                byte[] bCmdFrame = null; //the Frame to send to the node
                //Select command
                switch (iMode)
                {
                    case 0:
                        bCmdFrame = ZW_class.ZW_BasicSetFrame(0);
                        break;
                    case 1:
                        bCmdFrame = ZW_class.ZW_BasicSetFrame(255);
                        break;
                    case 2:
                        // Chosen once per pass from noOfRuns at its start. With 2 nodes, pass one
                        // has noOfRuns 1, and 1/2 = 0 is even, so value 255; pass two has noOfRuns
                        // 3, 3/2 = 1 is odd, so value 0; pass three gives 255 again.
                        if (Convert.ToBoolean((noOfRuns / nodeList.Count) % 2))
                            bCmdFrame = ZW_class.ZW_BasicSetFrame(0);
                        else
                            bCmdFrame = ZW_class.ZW_BasicSetFrame(255);
                        break;
                    default:
                        bCmdFrame = ZW_class.ZW_BasicSetFrame(0);
                        break;
                }

                foreach (byte nodeID in nodeList)
                {
                    TXStatus res = TXStatus.CompleteFail;
                    // Waits for the send result with a timeout of 20000 passed to the layer.
                    res = applicationLayer.ZWaveSendData(nodeID, bCmdFrame, txOption, 20000);

                    packetsSend++;
                    LabelPSendUpdate(packetsSend.ToString(System.Globalization.CultureInfo.CurrentCulture));

                    if (res == TXStatus.CompleteOk)
                    {
                        packetSendSuccess++;
                        LabelPRecvUpdate(packetSendSuccess.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    }
                    else if (res == TXStatus.NoAcknowledge)
                    {
                        // A NoAcknowledge result is the one counted in the UART errors label.
                        packetUARTErrors++;
                        LabelPUARTUpdate(packetUARTErrors.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    }

                    // Invoke blocks the worker until the row and log text are updated on the form
                    // thread.
                    this.Invoke(new DisplayStatusDelegate(delegate(byte id, TXStatus status)
                    {
                        DisplayStatus(nodeID, res);
                    }), new object[] { nodeID, res });

                    // Checked with zero wait after every send; on a stop request EventStopped is
                    // set and the method returns without a footer, which StopThread writes
                    // instead.
                    if (EventStop.WaitOne(0, true))
                    {
                        EventStopped.Set();
                        return;
                    }

                    // The test ends when noOfRuns reaches iMax times the node count: 100 runs on 3
                    // nodes stop after send 300, the last node of pass 100.
                    if ((noOfRuns >= (iMax * nodeList.Count)) && (iMax != 65535))
                        Stop = true;
                    else
                        noOfRuns++;

                    if ((noOfRuns % Int32.MaxValue == 0) && (!Stop))
                        StartNewFile();
                }
            }
            // On a normal end the footer and completion status are written from the worker thread;
            // EnableButtons re-invokes itself on the form thread.
            FillFooter();
            TestHasCompleted();
        }

        /// <summary>
        /// Timestamp built from year, two-digit month and day, "-", the culture's long time string,
        /// "." and three-digit milliseconds, followed by a space.
        /// </summary>
        private string LogDate
        {
            get
            {
                StringBuilder date = new StringBuilder(32);
                date.Append(System.DateTime.Now.Year);
                date.Append(System.DateTime.Now.Month.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                date.Append(System.DateTime.Now.Day.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                date.Append("-");
                date.Append(System.DateTime.Now.ToLongTimeString());
                date.Append(".");
                date.Append(System.DateTime.Now.Millisecond.ToString("000", System.Globalization.CultureInfo.CurrentCulture));
                date.Append(' ');
                return date.ToString();
            }
        }

        private void StopThread()
        {
            // Stop is set first so the loop stops at its next check even if the event is missed.
            Stop = true;
            if ((runThread != null) && runThread.IsAlive)
            {
                EventStop.Set();
                // Polls EventStopped every 100 and pumps messages in between, because the worker's
                // Invoke calls need the form thread to run; blocking here without pumping would
                // leave both threads waiting.
                while (runThread.IsAlive)
                {
                    if (WaitHandle.WaitAll(new ManualResetEvent[] { EventStopped }, 100, true))
                        break;

                    Application.DoEvents();
                }
            }

            FillFooter();
        }

        private void FillFooter()
        {
            if (cBoxLogToFile.Checked)
            {
                // Writes the pending text first, then a line with the sent and received totals.
                debugLog.Write(st.ToString());
                string log = "Packets Send " + packetsSend.ToString(System.Globalization.CultureInfo.CurrentCulture) + " / Packets Received  : " + packetSendSuccess.ToString(System.Globalization.CultureInfo.CurrentCulture);
                debugLog.Write(log);
            }
        }

        private void TestHasCompleted()
        {
            ThreadSafe_labelStatusFieldText = "Test has finished";
            EnableButtons(true, false);
        }

        /// <summary>
        /// Logging class, object of this class should be used to log the received data
        /// to a file.
        /// </summary>
        /// <seealso cref="logUpdatedEventHandler"/>
        public class Logging
        {

            //Logging Attributes
            private System.IO.FileInfo logFile;
            /// <summary>
            /// Relative path, so the file lands in the current working directory.
            /// </summary>
            private string logFilePath = "log.txt";
            /// <summary>
            /// Size in bytes at which LogFileWrite rolls the file.
            /// </summary>
            private long logMaxSize = 1000000;
            /// <summary>
            /// mutexFileLog keeps file access to one write at a time; mutexLog guards the handler
            /// walk and queue inside Write.
            /// </summary>
            Mutex mutexFileLog = new Mutex();
            Mutex mutexLog = new Mutex();
            //Log write event handling
            /// <summary>
            /// The delegate specifies the return type and parameter list for the log update callback.
            /// </summary>
            public delegate void logUpdatedEventHandler(string logStr);

            /// <summary>
            /// Handler chain; the constructor adds LogFileWrite, so every instance writes to its
            /// file.
            /// </summary>
            private logUpdatedEventHandler h;

            /// <summary>
            /// A queued log line together with the handler that must write it.
            /// </summary>
            struct writeElement
            {
                public string str;
                public logUpdatedEventHandler handler;
            }
            /// <summary>
            /// True while no background write is running; Write then starts one directly instead of
            /// queueing.
            /// </summary>
            bool writeCompleted = true;
            System.Collections.Queue writeQueue = new System.Collections.Queue();

            /// <summary>
            /// Path of log file
            /// </summary>
            public string LogFilePath
            {
                get
                {
                    return logFilePath;
                }
            }

            /// <summary>
            /// Log file maximum size in bytes
            /// </summary>
            public long LogMaxSize
            {
                get
                {
                    return logMaxSize;
                }
                set
                {
                    logMaxSize = value;
                }
            }

            /// <summary>
            /// This event is used to notify logger of updated data.
            /// </summary>
            public event logUpdatedEventHandler logUpdated
            {
                add
                {
                    // Adding and removing handlers lock the instance so the chain is replaced in
                    // one step.
                    lock (this)
                    {
                        h = (logUpdatedEventHandler)System.Delegate.Combine(h, value);
                    }
                }
                remove
                {
                    lock (this)
                    {
                        h = (logUpdatedEventHandler)System.Delegate.Remove(h, value);
                    }
                }
            }

            /// <summary>
            /// Constructor
            /// Creates a new logging object
            /// </summary>
            public Logging()
            {
                logFile = new System.IO.FileInfo(logFilePath);
                h += new logUpdatedEventHandler(LogFileWrite);
            }

            private void LogFileWrite(string logStr)
            {
                mutexFileLog.WaitOne();
                try
                {
                    // Refresh makes Length reflect the appends made since the FileInfo was
                    // created.
                    logFile.Refresh();
                    string currFileName;
                    // Rolls once the file reaches logMaxSize (1000000 bytes). For "log.txt" the rolled
                    // name is "log_.txt", and an earlier rolled file gives way. If the move fails, the
                    // current file is deleted instead, so the next line starts a fresh file.
                    if (logFile.Exists && (logFile.Length >= logMaxSize))
                    {

                        //Append log file number
                        try
                        {
                            // For "log.txt" the dot is at position 3, giving "log_.txt"; a path
                            // without a dot gets a year-month-day-hour-minute suffix instead.
                            int dotPos = logFilePath.LastIndexOf('.');
                            if (dotPos > 0)
                            {
                                int filenameExtLen = logFilePath.Length - dotPos;
                                currFileName = logFilePath.Substring(0, dotPos) + "_" + logFilePath.Substring(dotPos, filenameExtLen);
                            }
                            else
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append(System.DateTime.Now.Year.ToString("0000", System.Globalization.CultureInfo.CurrentCulture));
                                sb.Append(System.DateTime.Now.Month.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                                sb.Append(System.DateTime.Now.Day.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                                sb.Append("-");
                                sb.Append(System.DateTime.Now.Hour.ToString("00", System.Globalization.CultureInfo.CurrentCulture));
                                sb.Append(System.DateTime.Now.Minute.ToString("00", System.Globalization.CultureInfo.CurrentCulture));

                                currFileName = logFilePath + "_" + sb.ToString();
                            }
                            // An earlier rolled file is deleted first so the move does not fail on
                            // an existing name.
                            System.IO.File.Delete(currFileName);
                            System.IO.File.Move(logFilePath, currFileName);
                        }
                        catch
                        {
                            // If deleting or moving throws, the current log is deleted and writing
                            // starts again in an empty file.
                            System.IO.File.Delete(logFilePath);
                        }

                    }
                    // Append mode creates the file when missing; the writer is closed after each
                    // line so no handle is held between writes.
                    System.IO.FileStream logStream = new System.IO.FileStream(logFilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                    System.IO.StreamWriter logStreamWriter = new System.IO.StreamWriter(logStream);
                    logStreamWriter.WriteLine(logStr);
                    logStreamWriter.Flush();
                    logStreamWriter.Close();
                }
                catch (System.IO.IOException)
                {
                    // A locked or unwritable log file loses this line only; the next line tries again.
                }
                catch (UnauthorizedAccessException)
                {
                }
                finally
                {
                    mutexFileLog.ReleaseMutex();
                }
            }

            /// <summary>
            /// This method is called to write data to the log.
            /// The log is written asynchronously.
            /// It is a sequential buffered write operation.
            /// </summary>
            /// <param name="text"></param>
            public void Write(string text)
            {
                // For each handler in the chain, the line is started in the background when no
                // write is running and queued otherwise; since only one write runs at a time,
                // lines reach the file in call order.
                mutexLog.WaitOne();
                if (h != null)
                {
                    writeElement element;
                    element.str = text;
                    element.handler = null;

                    foreach (logUpdatedEventHandler handler in h.GetInvocationList())
                    {
                        element.handler = handler;
                        if (writeCompleted)
                        {
                            writeCompleted = false;
                            // The handler itself is passed as state so WriteCompleted can call
                            // EndInvoke on the same delegate.
                            handler.BeginInvoke(element.str, new AsyncCallback(WriteCompleted), handler);
                        }
                        else
                            writeQueue.Enqueue(element);
                    }
                }
                mutexLog.ReleaseMutex();
            }

            /// <summary>
            /// Runs when a background write ends: finishes it, then starts the next queued line, or
            /// marks the writer idle when the queue is empty.
            /// </summary>
            private void WriteCompleted(IAsyncResult ar)
            {
                logUpdatedEventHandler handler = (logUpdatedEventHandler)ar.AsyncState;
                handler.EndInvoke(ar);

                if (writeQueue.Count > 0)
                {
                    writeElement element = (writeElement)writeQueue.Dequeue();
                    element.handler.BeginInvoke(element.str, new AsyncCallback(WriteCompleted), element.handler);
                }
                else
                    writeCompleted = true;
            }
        }

        /// <summary>
        /// The check box is read wherever logging happens, so a change needs no action here.
        /// </summary>
        private void cBoxLogToFile_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Names used as registry value names through ToString; COMPORT holds the selected port.
        /// </summary>
        private enum RegEntries
        {
            COMPORT,
            INSTALL_PATH
        }

        private struct regEntries
        {
            /// <summary>
            /// Same names as the arguments Main accepts.
            /// </summary>
            public const string PORT = "port";
            public const string BAUDRATE = "baudrate";
        }
        #endregion
    }
}
