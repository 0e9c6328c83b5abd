/*
 * Reports whether a TreeViewItem is the last container of the ItemsControl that holds it,
 * returning a boxed bool.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;

namespace Zalrilia.PC.Common.Converter
{
    public class TreeViewLineConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be the TreeViewItem itself; any other type fails the cast.
            TreeViewItem item = (TreeViewItem)value;
            // The owner is either the TreeView or a parent TreeViewItem.
            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(item);
            // For an owner with three items, the container at index 2 gives true and the others
            // give false.
            return ic.ItemContainerGenerator.IndexFromContainer(item) == ic.Items.Count - 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
