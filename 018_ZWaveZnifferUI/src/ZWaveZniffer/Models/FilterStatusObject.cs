using System.ComponentModel;

namespace ZWaveZniffer.Models
{
    /// <summary>
    /// Filter state of a trace; the trace view listens to its changes.
    /// </summary>
    public class FilterStatusObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
