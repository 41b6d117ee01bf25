/*
 * Lets a view model receive a ListBox's selection through binding, since ListBox.SelectedItems has
 * no setter to bind. Setting the attached SelectedItems property hooks the box's SelectionChanged
 * event. After that, each selection change clears the bound list and copies the box's current
 * selection into it. Changes made to the list itself are not pushed back to the box.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace melmenex.ide.opcuaeditor.Controls
{
    public static class ListBoxSelectedItemsBehavior
    {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems",
            typeof(IList),
            typeof(ListBoxSelectedItemsBehavior),
            new PropertyMetadata(null, OnSelectedItemsChanged));

        public static void SetSelectedItems(DependencyObject element, IList value) =>
            element.SetValue(SelectedItemsProperty, value);

        public static IList GetSelectedItems(DependencyObject element) =>
            (IList)element.GetValue(SelectedItemsProperty);

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ListBox listBox)
            {
                // Removing before adding leaves exactly one handler when the property is set
                // again, so each change is copied once.
                listBox.SelectionChanged -= ListBox_SelectionChanged;
                listBox.SelectionChanged += ListBox_SelectionChanged;
            }
        }

        private static void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ListBox listBox)
            {
                var selectedItems = GetSelectedItems(listBox);
                // With no list bound, or with the list reset to null, the handler stays attached
                // but does nothing.
                if (selectedItems == null)
                {
                    return;
                }
                selectedItems.Clear();
                foreach (var item in listBox.SelectedItems)
                {
                    selectedItems.Add(item);
                }
            }
        }
    }
}
