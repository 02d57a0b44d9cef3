using System.Windows;

namespace ZWaveZnifferUI.ViewModel
{
    /// <summary>
    /// Freezable holder whose Content can be bound in XAML resources, where plain objects cannot
    /// take part in binding.
    /// </summary>
    public class ModelObjectReference : Freezable
    {
        //-1- Register the dependency property.  
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ModelObjectReference), null);

        // -2- Declare the CLR wrapper.  
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        //-3- Implement the Freezable object that will hold the object value in order to pass it across the thread.  
        protected override Freezable CreateInstanceCore()
        {
            return new ModelObjectReference();
        }
    }
}
