using System.Windows;
using ZWaveZniffer.ViewModels;

namespace ZWaveZnifferUI.ViewModel
{
    /// <summary>
    /// Freezable holder for the trace view model; it registers the property under the name "TVM" to
    /// match its CLR wrapper.
    /// </summary>
    public class TraceViewModelReference : Freezable
    {
        // -1- Register the dependency property.  
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("TVM", typeof(object), typeof(TraceViewModelReference), null);

        // -2- Declare the CLR wrapper.  
        public object TVM
        {
            get
            {
                return GetValue(ContentProperty);
            }
            set 
            {
                SetValue(ContentProperty, value);
            }
        }


        // -3- Implement the Freezable object that will hold the object value in order to pass it across the thread.  
        protected override Freezable CreateInstanceCore()
        {
            return new TraceViewModelReference();
        }
    }
}
