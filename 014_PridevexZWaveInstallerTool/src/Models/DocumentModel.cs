using System;
using System.Collections.Generic;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Logging;
using Pridevex.ZWave.InstallerTool.Common;
using Pridevex.ZWave.InstallerTool.Controllers;
using System.Windows.Forms;
using Pridevex.ZWave.HALTypeDefs;



namespace Pridevex.ZWave.InstallerTool.Models
{
    /// <summary>
    /// Holds the node list, topology map and attached controller for the forms, and raises
    /// DocumentModelStateChanged whenever any of them changes.
    /// </summary>
    public class DocumentModel
    {
        public event EventHandler<EventArgs> DocumentModelStateChanged;
        public event EventHandler<EventArgs> ControllerChanging;
        public event EventHandler<EventArgs> ControllerChanged;
        public DocumentModel(BindingContext context)
        {
            mDevices = new ThreadedBindingList<IDeviceInfo>();

            mTopologyMapItemCollection = new TopologyMapItemCollection();
            mTopologyMapItemCollection.CollectionChanged +=
                new EventHandler<Framework.NotifyCollectionChangedEventArgs>(OnDocumentModelStateChanged);

            if (context != null)
            {
                mContext = context;
                // The currency manager tracks the selected node. With a null context it stays
                // null, and CurrentDevice then throws on first use.
                mDevicesCurrencyManager = (CurrencyManager)context[mDevices];
            }
        }
        /// <summary>
        /// Removes device from collection
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        internal void RemoveDevice(byte deviceId)
        {
            lock (mDevices)
            {
                IDeviceInfo item = null;

                // The whole list is scanned with no early exit, so if two entries share an Id the
                // last one is removed. The other stays in the list.
                foreach (IDeviceInfo d in mDevices)
                {
                    if (d.Id == deviceId)
                        item = d;
                }

                // An Id not in the list is ignored. Nothing is removed and no error is raised.
                if (item != null)
                    mDevices.Remove(item);
            }
        }
        /// <summary>
        /// List of nodes in the network
        /// </summary>
        public ThreadedBindingList<IDeviceInfo> Devices
        {
            get
            {
                return mDevices;
            }
            set
            {
                // Replacing the list does not rebind DevicesCurrencyManager, which still tracks
                // the list given to the constructor.
                mDevices = value;
            }
        }
        /// <summary>
        /// CurrencyManager for nodes list (Devices)
        /// </summary>
        public CurrencyManager DevicesCurrencyManager
        {
            get
            {
                return mDevicesCurrencyManager;
            }
        }
        /// <summary>
        /// Current device from the selected position of nodes CurrencyManager (Devices)
        /// </summary>
        public IDeviceInfo CurrentDevice
        {
            get
            {
                // Position is -1 when the bound list is empty or has no selection, so an empty
                // list gives null, not an exception.
                if (mDevicesCurrencyManager.Position != -1)
                {
                    return (IDeviceInfo)mDevicesCurrencyManager.Current;
                }
                else
                {
                    return null;
                }
            }
        }

        private void OnDocumentModelStateChanged(object sender, Framework.NotifyCollectionChangedEventArgs e)
        {
            SetDocumentModelStateChanged();
        }

        private void OnDocumentModelStateChanged(object sender, EventArgs e)
        {
            SetDocumentModelStateChanged();
        }
        /// <summary>
        /// Method to set handler when DocumentModelStateChanged is changed
        /// </summary>
        public void SetDocumentModelStateChanged()
        {
            if (DocumentModelStateChanged != null)
            {
                DocumentModelStateChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Application state.
        /// This property has information about current application state.
        /// </summary>
        public DataSourceStates State
        {
            get
            {
                return mState;
            }
        }

        public IInstallerController Controller
        {
            get
            {
                return mController;
            }
        }
        // Added for avoiding circularity in model class
        // Developer must ensure all classes using DocumentModel will use IController interface instead of directly using Controller (Implementation)
        internal void SetUpController(IInstallerController value)
        {
            // A null value clears the controller without touching any handlers, and the
            // state-changed event still fires.
            mController = value;
            if (mController != null)
            {
                // Each handler is removed before it is added. Calling SetUpController again with
                // the same controller then leaves one subscription per event, not two.
                mController.ApplicationCommandHandlerEvent -= new Pridevex.ZWave.Events.DeviceAppCommandHandlerEventHandler(
                    ControllerManager.Instance.Actions.CommonActions.ControllerApplicationCommandHandlerEvent);
                mController.ApplicationCommandHandlerEvent +=
                    new Pridevex.ZWave.Events.DeviceAppCommandHandlerEventHandler(
                        ControllerManager.Instance.Actions.CommonActions.ControllerApplicationCommandHandlerEvent);

                mController.ControllerUpdated -= new Pridevex.ZWave.Events.ControllerUpdatedEventHandler(
                    ControllerManager.Instance.Actions.ControllerFormActions.ControllerUpdated);
                mController.ControllerUpdated +=
                    new Pridevex.ZWave.Events.ControllerUpdatedEventHandler(
                        ControllerManager.Instance.Actions.ControllerFormActions.ControllerUpdated);

                mController.LearnModeStatusChanged -= 
                    new Pridevex.ZWave.Events.LearnModeStatusChangedEventHandler(
                    ControllerManager.Instance.Actions.ControllerFormActions.LearnModeStatusChanged);
                mController.LearnModeStatusChanged +=
                    new Pridevex.ZWave.Events.LearnModeStatusChangedEventHandler(
                        ControllerManager.Instance.Actions.ControllerFormActions.LearnModeStatusChanged);

                mController.NodeStatusChanged -= new Pridevex.ZWave.Events.NodeStatusChangedEventHandler(
                    ControllerManager.Instance.Actions.NodeFormActions.OnControllerNodeStatusChanged);
                mController.NodeStatusChanged +=
                    new Pridevex.ZWave.Events.NodeStatusChangedEventHandler(
                        ControllerManager.Instance.Actions.NodeFormActions.OnControllerNodeStatusChanged);

                // Local Storage option set
                mController.CommandClassesStore.GetExternalStorageBuffer -= 
                    new Pridevex.ZWave.Events.GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);
                mController.CommandClassesStore.GetExternalStorageBuffer +=
                    new Pridevex.ZWave.Events.GetExternalStorageBufferEventHandler(CommandClassesStore_GetExternalStorageBuffer);

                mController.CommandClassesStore.PutExternalStorageBuffer -=
                    new Pridevex.ZWave.Events.PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);
                mController.CommandClassesStore.PutExternalStorageBuffer +=
                    new Pridevex.ZWave.Events.PutExternalStorageBufferEventHandler(CommandClassesStore_PutExternalStorageBuffer);
            }
            // Raised after the handlers are attached, so listeners that react to it see a fully
            // wired controller.
            SetDocumentModelStateChanged();
        }
        // In-memory implementation of the local storage option
        public byte[] ExternalCommandClassesStorage
         {
             get
             {
                 return mExternalCommandClassesStorage;
             }
             set
             {
                 mExternalCommandClassesStorage = value;
             }
         }
        /// <summary>
        /// Fixed at 2000 bytes. Any offset + length past 2000 throws IndexOutOfRangeException in
        /// the put or get handler, partway through the copy.
        /// </summary>
        private byte[] mExternalCommandClassesStorage = new byte[2000];
        /// <summary>
        /// Writes bytes into the external storage buffer
        /// </summary>
        /// <param name="offset">Offset address into the buffer</param>
        /// <param name="buffer">Buffer handed down from the HAL where to data is passed to store</param>
        /// <param name="length">Total number of bytes to copy from the buffer parameter into the storage</param>
        private void CommandClassesStore_PutExternalStorageBuffer(uint offset, byte[] buffer, uint length)
        {
            // offset + length is computed in uint, so a sum past uint.MaxValue wraps around and
            // the loop copies nothing. For example, offset 10 and length 5 write storage[10..14]
            // from buffer[0..4].
            for (uint currOffset = offset; currOffset < offset + length; currOffset++)
            {
                // buffer must hold at least length bytes, or the copy stops with an exception
                // after some bytes are already written.
                mExternalCommandClassesStorage[currOffset] = buffer[currOffset - offset];
            }
            return;
        }
        /// <summary>
        /// Reads "length" bytes from the external storage buffer, starting at the offset address "offset".
        /// </summary>
        /// <param name="offset">Offset address into the buffer</param>
        /// <param name="length">Total number of bytes to read from the buffer</param>
        /// <returns>The bytes read</returns>
        private byte[] CommandClassesStore_GetExternalStorageBuffer(uint offset, byte length)
        {
            // length is a byte here, so one read returns at most 255 bytes. For example, offset
            // 100 and length 3 return storage[100], [101] and [102].
            byte[] buffer = new byte[length];
            for (uint currOffset = offset; currOffset < offset + length; currOffset++)
            {
                buffer[currOffset - offset] = mExternalCommandClassesStorage[currOffset];
            }
            return buffer;
        }

        public TopologyMapItemCollection TopologyMapItemCollection
        {
            get { return mTopologyMapItemCollection; }
        }
        private ThreadedBindingList<IDeviceInfo> mDevices = null;

        private CurrencyManager mDevicesCurrencyManager = null;

        private DataSourceStates mState = DataSourceStates.StateIsSynchronized;

        private BindingContext mContext = null;

        private IInstallerController mController = null;

        private TopologyMapItemCollection mTopologyMapItemCollection = null;
    }
}
