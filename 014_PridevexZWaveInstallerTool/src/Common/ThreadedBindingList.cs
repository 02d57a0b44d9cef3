using System.ComponentModel;
using System.Threading;

namespace Pridevex.ZWave.InstallerTool.Common
{
    /// <summary>
    /// Binding list whose changes run on the thread of Ctx (the user interface thread the list is
    /// bound on), whichever thread makes them. Without Ctx they run on the calling thread.
    /// </summary>
    public class ThreadedBindingList<T> : BindingList<T>
    {
        private SynchronizationContext mCtx;

        public SynchronizationContext Ctx
        {
            get { return mCtx; }
            set { mCtx = value; }
        }

        protected override void InsertItem(int index, T item)
        {
            Run(delegate { base.InsertItem(index, item); });
        }

        protected override void RemoveItem(int index)
        {
            Run(delegate { base.RemoveItem(index); });
        }

        protected override void SetItem(int index, T item)
        {
            Run(delegate { base.SetItem(index, item); });
        }

        protected override void ClearItems()
        {
            Run(delegate { base.ClearItems(); });
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            Run(delegate { base.OnListChanged(e); });
        }

        private void Run(SendOrPostCallback change)
        {
            if (mCtx == null || SynchronizationContext.Current == mCtx)
                change(null);
            else
                mCtx.Send(change, null);
        }
    }
}
