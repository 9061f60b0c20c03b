/*
 * A panel of eight image toggle buttons whose Tag values are integer ids. SelectedItems turns the
 * checked buttons into a list of those ids. Pointer-enter events from the buttons are passed on as
 * HoverTextChanged, carrying the button's HoverText. ClearSelections unchecks all eight buttons.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace fenrezo.controls
{
    /// <summary>
    /// Interaction logic for techcategoryselector.xaml
    /// </summary>
    public partial class TechCategorySelector : UserControl
    {
        public TechCategorySelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new list is built on each read, and ids appear in the order the checks are written,
        /// not in the order they were clicked. For example, if Safety and Accessibility are
        /// checked, Accessibility's id comes first. If nothing is checked, the list is empty. Each
        /// Tag must hold integer text, or int.Parse throws.
        /// </summary>
        public List<int> SelectedItems
        {
            get
            {
                List<int> _list = new List<int>();
                if( this.togAccessibility.Checked){ _list.Add(int.Parse(this.togAccessibility.Tag.ToString()));}
                if (this.togEnvironmental.Checked) { _list.Add(int.Parse(this.togEnvironmental.Tag.ToString())); }
                if (this.togFareCollection.Checked) { _list.Add(int.Parse(this.togFareCollection.Tag.ToString())); }
                if (this.togMobility.Checked) { _list.Add(int.Parse(this.togMobility.Tag.ToString())); }
                if (this.togOperations.Checked) { _list.Add(int.Parse(this.togOperations.Tag.ToString())); }
                if (this.togSafety.Checked) { _list.Add(int.Parse(this.togSafety.Tag.ToString())); }
                if (this.togServiceModel.Checked) { _list.Add(int.Parse(this.togServiceModel.Tag.ToString())); }
                if (this.togTravelerInfo.Checked) { _list.Add(int.Parse(this.togTravelerInfo.Tag.ToString())); }
                return _list;
            }
        }
        /// <summary>
        /// Subscribers receive only the hover text of the button the pointer entered.
        /// </summary>
        public delegate void HoverTextChangedEventHandler(string HoverText);
        public event HoverTextChangedEventHandler HoverTextChanged;

        private void tog_MouseEnter(object sender, MouseEventArgs e)
        {
            if (HoverTextChanged != null)
            {
                // The cast assumes the handler is attached only to ImageToggleButton instances.
                // The null check above skips raising the event when nothing has subscribed.
                this.HoverTextChanged(((ImageToggleButton)sender).HoverText);
            }
        }

        public void ClearSelections()
        {
            // A chained assignment sets false on every one of the eight buttons, right to left.
            this.togMobility.Checked = this.togSafety.Checked 
                = this.togFareCollection.Checked = this.togAccessibility.Checked = this.togServiceModel.Checked
                = this.togTravelerInfo.Checked = this.togOperations.Checked = this.togEnvironmental.Checked = false;
        }
    }
}
