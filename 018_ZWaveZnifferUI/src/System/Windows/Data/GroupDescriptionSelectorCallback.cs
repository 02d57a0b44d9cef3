using System.ComponentModel;

namespace System.Windows.Data
{
    /// <summary>
    ///     Callback used by the system to obtain the <see cref="GroupDescription"/>
    ///     of a group at a given nesting level.
    /// </summary>
    public delegate GroupDescription GroupDescriptionSelectorCallback(CollectionViewGroup group, int level);
}
