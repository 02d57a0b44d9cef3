// Replacement for the Intel.Utilities helpers of the UPnP stack library that is not in the
// repository: a weak event list, an event log and an instance counter, with the members the parts call.
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Intel.Utilities
{
	/// <summary>
	/// Event list that holds its handlers' targets weakly, so a listener can be collected
	/// while still registered. Handlers of collected targets are dropped when the event fires.
	/// </summary>
	public class WeakEvent
	{
		private readonly ArrayList handlers = new ArrayList();

		public void Register(Delegate d)
		{
			if (d == null) return;
			lock (handlers)
				foreach (Delegate part in d.GetInvocationList())
					handlers.Add(new object[] { part.Target == null ? null : new WeakReference(part.Target), part.Method });
		}

		public void UnRegister(Delegate d)
		{
			if (d == null) return;
			lock (handlers)
				foreach (Delegate part in d.GetInvocationList())
					for (int i = 0; i < handlers.Count; i++)
					{
						object[] h = (object[])handlers[i];
						object target = h[0] == null ? null : ((WeakReference)h[0]).Target;
						if (target == part.Target && (MethodInfo)h[1] == part.Method) { handlers.RemoveAt(i); break; }
					}
		}

		public void Fire(params object[] args)
		{
			ArrayList live = new ArrayList();
			lock (handlers)
				for (int i = handlers.Count - 1; i >= 0; i--)
				{
					object[] h = (object[])handlers[i];
					object target = h[0] == null ? null : ((WeakReference)h[0]).Target;
					if (h[0] != null && target == null) handlers.RemoveAt(i);
					else live.Insert(0, new object[] { target, h[1] });
				}
			foreach (object[] h in live)
			{
				try { ((MethodInfo)h[1]).Invoke(h[0], args); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
		}
	}

	/// <summary>
	/// Writes each logged entry, with its time, to the trace listeners.
	/// </summary>
	public class EventLogger
	{
		public static void Log(string information)
		{
			System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + information);
		}
	}

	/// <summary>
	/// Counts the live objects of the stack library (devices, services) by type and shows the counts.
	/// </summary>
	public class InstanceTracker
	{
		private static readonly ArrayList instances = new ArrayList();

		public static void Add(object o)
		{
			lock (instances) instances.Add(new WeakReference(o));
		}

		public static void Display()
		{
			SortedList counts = new SortedList();
			lock (instances)
				foreach (WeakReference w in instances)
				{
					object o = w.Target;
					if (o == null) continue;
					string name = o.GetType().FullName;
					counts[name] = counts.Contains(name) ? (int)counts[name] + 1 : 1;
				}
			StringBuilder text = new StringBuilder();
			foreach (DictionaryEntry e in counts) text.Append(e.Key + ": " + e.Value + "\r\n");
			MessageBox.Show(text.Length == 0 ? "No tracked instances" : text.ToString(), "Instance Tracker");
		}
	}
}
