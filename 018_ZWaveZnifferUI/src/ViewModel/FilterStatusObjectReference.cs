/*
 * Freezable holder for a FilterStatusObject stored in a dependency property. XAML can declare it
 * as a resource and bind the object through it.
 */
namespace ZWaveZnifferUI.ViewModel
{
    using System.Windows;
    using ZWaveZniffer.Models;

    public class FilterStatusObjectReference : Freezable
    {
        /// <summary>
        /// Registered as "FilterSO" to match the CLR wrapper, with a default of null.
        /// </summary>
        public static readonly DependencyProperty FilterStatusObjectProperty =
            DependencyProperty.Register("FilterSO", typeof(FilterStatusObject),
                                        typeof(FilterStatusObjectReference),
                                        new PropertyMetadata(null));

        public FilterStatusObjectReference()
        {
        }

        public FilterStatusObject FilterSO
        {
            get
            {
                return (FilterStatusObject)GetValue(FilterStatusObjectProperty);
            }

            set
            {
                SetValue(FilterStatusObjectProperty, value);
            }
        }

        /// <summary>
        /// Freezable cloning calls this for a blank instance before it copies property values.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new FilterStatusObjectReference();
        }
    }
}
