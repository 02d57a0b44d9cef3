namespace Pridevex.ZWave.InstallerTool.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using WeifenLuo.WinFormsUI.Docking;

    using Pridevex.ZWave.Application;
    using Pridevex.ZWave.InstallerTool.Classes;
    using Pridevex.ZWave.InstallerTool.Dispatchers;
    using Pridevex.ZWave.InstallerTool.Models;
    using Pridevex.ZWave.InstallerTool.Properties;
    using Pridevex.ZWave.InstallerTool.UI;
    using Pridevex.ZWave.ZWaveHAL.Actions;

    /// <summary>
    /// Starts the tool: creates the managers, the main form, the document model, the actions and
    /// the views, binds every view to its dispatcher and runs the main form. Actions reach the
    /// shared state through it and run their controller work through DoAction.
    /// </summary>
    public class ControllerManager
    {
        /// <summary>File of the command class definitions shipped beside the program.</summary>
        public const string CommandClassesFileName = "ZWave_cmd_classes.xml";

        private static ControllerManager mInstance;

        private LogManager mLogManager;
        private ExceptionManager mExceptionManager;
        private XmlDataManager mXmlDataManager;
        private ZWaveManager mZWaveManager;
        private MainForm mMainForm;
        private DocumentModel mDocumentModel;
        private ActionCollection mActions;
        private ControllerForm mControllerForm;
        private NodeForm mNodeForm;
        private LogForm mLogForm;
        private RoutingTableForm mRoutingTableForm;
        private readonly Dictionary<byte, Queue<QueueAction>> mQueueCommands = new Dictionary<byte, Queue<QueueAction>>();

        public static ControllerManager Instance
        {
            get { return mInstance; }
        }

        public LogManager LogManager { get { return mLogManager; } }
        public ExceptionManager ExceptionManager { get { return mExceptionManager; } }
        public XmlDataManager XmlDataManager { get { return mXmlDataManager; } }
        public ZWaveManager ZWaveManager { get { return mZWaveManager; } }
        public MainForm MainForm { get { return mMainForm; } }
        public DocumentModel DocumentModel { get { return mDocumentModel; } }
        public ActionCollection Actions { get { return mActions; } }
        public ControllerForm ControllerForm { get { return mControllerForm; } }
        public NodeForm NodeForm { get { return mNodeForm; } }
        public LogForm LogForm { get { return mLogForm; } }
        public RoutingTableForm RoutingTableForm { get { return mRoutingTableForm; } }

        /// <summary>
        /// Entry of the program. An argument names the interface (serial port) to use instead of
        /// the last used one.
        /// </summary>
        public static void Start(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            ControllerManager controllerManager = new ControllerManager();
            controllerManager.Initialize(args);
            System.Windows.Forms.Application.Run(controllerManager.MainForm);
        }

        internal void Initialize(string[] args)
        {
            mInstance = this;
            if (args != null && args.Length > 0)
            {
                Settings.Default.LastUsedDevice = args[0];
            }

            mLogManager = new LogManager();
            mExceptionManager = new ExceptionManager(mLogManager);
            mXmlDataManager = new XmlDataManager(Path.Combine(
                Path.GetDirectoryName(typeof(ControllerManager).Assembly.Location), CommandClassesFileName));
            mZWaveManager = new ZWaveManager();

            mMainForm = new MainForm();
            mMainForm.Text = Resources.CaptionZWaveInstallerTool;
            mDocumentModel = new DocumentModel(mMainForm.BindingContext);
            mActions = new ActionCollection(this);

            new MainFormDispatcher().Bind(mMainForm, mActions, mDocumentModel);

            mControllerForm = new ControllerForm();
            new ControllerFormDispatcher().Bind(mControllerForm, mActions, mDocumentModel);

            mNodeForm = new NodeForm();
            new NodeFormDispatcher().Bind(mNodeForm, mActions, mDocumentModel);

            mLogForm = new LogForm();
            new LogFormDispatcher().Bind(mLogForm, mActions, mDocumentModel);

            CreateRoutingTableForm();
        }

        /// <summary>
        /// The topology view is disposed when it is closed, so it is created again to be shown.
        /// </summary>
        internal RoutingTableForm CreateRoutingTableForm()
        {
            if (mRoutingTableForm == null || mRoutingTableForm.IsDisposed)
            {
                mRoutingTableForm = new RoutingTableForm();
                new RoutingTableFormDispatcher().Bind(mRoutingTableForm, mActions, mDocumentModel);
            }
            return mRoutingTableForm;
        }

        /// <summary>
        /// The view a persist string of the layout names (the full name of the view's type).
        /// </summary>
        internal IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(ControllerForm).ToString())
                return mControllerForm;
            if (persistString == typeof(NodeForm).ToString())
                return mNodeForm;
            if (persistString == typeof(LogForm).ToString())
                return mLogForm;
            if (persistString == typeof(RoutingTableForm).ToString())
                return CreateRoutingTableForm();
            return null;
        }

        /// <summary>
        /// Runs an action on a worker thread while the user interface keeps pumping, with the
        /// progress text in the status bar. A null args calls it as an event handler (sender,
        /// EventArgs.Empty). A failure is logged and gives the default of the result type.
        /// </summary>
        public object DoAction(Delegate action, object[] args, string progressText, bool isCancelable, byte functionId)
        {
            if (mMainForm != null && mMainForm.InvokeRequired)
            {
                return mMainForm.Invoke(new Func<Delegate, object[], string, bool, byte, object>(DoAction),
                    action, args, progressText, isCancelable, functionId);
            }

            object result = null;
            Exception error = null;
            object[] arguments = args ?? new object[] { this, EventArgs.Empty };
            Thread worker = new Thread(delegate()
            {
                try
                {
                    result = action.DynamicInvoke(arguments);
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    error = ex.InnerException ?? ex;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            worker.IsBackground = true;
            mLogManager.LogMessage(progressText);
            if (mMainForm != null)
            {
                mMainForm.SetProgress(progressText);
            }
            worker.Start();
            while (!worker.Join(20))
            {
                System.Windows.Forms.Application.DoEvents();
            }
            if (mMainForm != null)
            {
                mMainForm.SetProgress(null);
            }

            if (error != null)
            {
                mExceptionManager.HandleException(error);
                Type resultType = action.Method.ReturnType;
                return resultType.IsValueType && resultType != typeof(void) ? Activator.CreateInstance(resultType) : null;
            }
            return result;
        }

        public object DoAction(QueueAction queueAction)
        {
            return DoAction(queueAction.Action, queueAction.Args, queueAction.ProgressText,
                queueAction.IsCancelable, queueAction.FunctionId);
        }

        /// <summary>Keeps an action for a node that sleeps until it wakes up.</summary>
        public void AddQueueCommand(byte nodeId, QueueAction queueAction)
        {
            lock (mQueueCommands)
            {
                if (!mQueueCommands.ContainsKey(nodeId))
                {
                    mQueueCommands.Add(nodeId, new Queue<QueueAction>());
                }
                mQueueCommands[nodeId].Enqueue(queueAction);
            }
        }

        /// <summary>Runs the actions kept for a node, in the order they were queued.</summary>
        public void ExecuteQueueCommand(byte nodeId)
        {
            while (true)
            {
                QueueAction queueAction;
                lock (mQueueCommands)
                {
                    if (!mQueueCommands.ContainsKey(nodeId) || mQueueCommands[nodeId].Count == 0)
                    {
                        return;
                    }
                    queueAction = mQueueCommands[nodeId].Dequeue();
                }
                mLogManager.LogMessage(string.Format("{0} executed from command queue for Node {1}.", queueAction.Name, nodeId));
                DoAction(queueAction);
            }
        }

        /// <summary>Shows a message box on the user interface thread and logs the text.</summary>
        public void ShowMessage(string text, bool isError)
        {
            if (isError)
                mLogManager.LogOperationFailure(text);
            else
                mLogManager.LogMessage(text);
            if (mMainForm == null || mMainForm.IsDisposed)
                return;
            mMainForm.BeginInvoke(new MethodInvoker(delegate
            {
                MessageBox.Show(mMainForm, text, Resources.CaptionZWaveInstallerTool, MessageBoxButtons.OK,
                    isError ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            }));
        }
    }
}
