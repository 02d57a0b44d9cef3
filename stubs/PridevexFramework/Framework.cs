// Stand-in for the Pridevex.Framework library (not in the repo) that the InstallerTool (014) was
// linked against: hex helpers, caller delegates, an observable collection and the serial port list.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace Pridevex.Framework
{
    public delegate void ProcedureCaller();
    public delegate void ProcedureCaller<T1>(T1 arg1);
    public delegate void ProcedureCaller<T1, T2>(T1 arg1, T2 arg2);
    public delegate void ProcedureCaller<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TResult FunctionCaller<TResult, T1>(T1 arg1);
    public delegate TResult FunctionCaller<TResult, T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

    public static class Tools
    {
        public static string ToHexString(byte value)
        {
            return "0x" + value.ToString("X2");
        }

        public static string ToHexString(uint value)
        {
            return "0x" + value.ToString("X8");
        }

        /// <summary>Bytes as two hex digits each, joined by the separator, optionally "0x" prefixed.</summary>
        public static string GetHex(byte[] data, string separator, bool withPrefix)
        {
            if (data == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                    sb.Append(separator);
                sb.Append(withPrefix ? "0x" : "").Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }

    public class NotifyCollectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Collection that raises CollectionChanged on every change; between BeginUpdate and EndUpdate
    /// the changes are gathered into one event raised by EndUpdate.
    /// </summary>
    public class ObservableCollection<T> : Collection<T>
    {
        private int mUpdating;
        private bool mChanged;

        public event EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

        public void BeginUpdate()
        {
            mUpdating++;
        }

        public void EndUpdate()
        {
            if (mUpdating > 0 && --mUpdating == 0 && mChanged)
                OnCollectionChanged();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            OnCollectionChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            OnCollectionChanged();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            OnCollectionChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnCollectionChanged();
        }

        private void OnCollectionChanged()
        {
            if (mUpdating > 0)
            {
                mChanged = true;
                return;
            }
            mChanged = false;
            if (CollectionChanged != null)
                CollectionChanged(this, new NotifyCollectionChangedEventArgs());
        }
    }

    /// <summary>
    /// One serial port of the machine (a Plug and Play entity on Windows): DeviceID is the name the
    /// port is opened by, Caption the text shown.
    /// </summary>
    public class Win32PnPEntityClass
    {
        public Win32PnPEntityClass(string deviceId, string caption)
        {
            DeviceID = deviceId;
            Caption = caption;
        }

        public string DeviceID { get; private set; }

        public string Caption { get; private set; }

        /// <summary>
        /// The serial ports of the machine, and the named extra ports that exist (on Unix a
        /// pseudo-terminal is no serial port the system lists).
        /// </summary>
        public static List<Win32PnPEntityClass> GetSerialPorts(params string[] extraPorts)
        {
            List<Win32PnPEntityClass> ports = new List<Win32PnPEntityClass>();
            List<string> names = new List<string>(SerialPort.GetPortNames());
            foreach (string extra in extraPorts)
            {
                if (!string.IsNullOrEmpty(extra) && !names.Contains(extra) && File.Exists(extra))
                    names.Add(extra);
            }
            foreach (string name in names)
                ports.Add(new Win32PnPEntityClass(name, string.Format("Serial Port ({0})", name)));
            return ports;
        }
    }
}
