using System.Windows;
using System.Windows.Media;

namespace fenrezo
{
    /// <summary>
    /// Searches of the visual tree.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Returns the first descendant, depth first, of type T whose Name is name, or null when
        /// there is none.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent, string name) where T : FrameworkElement
        {
            for (int _index = 0; _index < VisualTreeHelper.GetChildrenCount(parent); _index++)
            {
                DependencyObject _child = VisualTreeHelper.GetChild(parent, _index);
                T _found = _child as T;
                if (_found == null || _found.Name != name)
                {
                    _found = _child.FindVisualChild<T>(name);
                }
                if (_found != null)
                {
                    return _found;
                }
            }
            return null;
        }
    }
}
