/*
 * A panel of four image toggle buttons, whose Tag values are integer ids. SelectedItems returns
 * the ids of the checked buttons. Pointer-enter events are passed on as HoverTextChanged with the
 * button's hover text, and ClearSelections unchecks every button.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace fenrezo.controls
{
    /// <summary>
    /// Interaction logic for techreadinessselector.xaml
    /// </summary>
    public partial class TechReadinessSelector : UserControl
    {
        public TechReadinessSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read builds a new list, ordered MultiVendor, Pilot, Prototype, SingleVendor no
        /// matter which was clicked first. The list is empty when none is checked. Every Tag must
        /// parse as an int.
        /// </summary>
        public List<int> SelectedItems
        {
            get
            {
                List<int> _list = new List<int>();
                if ( this.togMultiVendor.Checked) { _list.Add(int.Parse(this.togMultiVendor.Tag.ToString())); }
                if ( this.togPilot.Checked) { _list.Add(int.Parse(this.togPilot.Tag.ToString())); }
                if ( this.togPrototype.Checked) { _list.Add(int.Parse(this.togPrototype.Tag.ToString())); }
                if (this.togSingleVendor.Checked) { _list.Add(int.Parse(this.togSingleVendor.Tag.ToString())); }
                return _list;
            }
        }

        public delegate void HoverTextChangedEventHandler(string HoverText);
        public event HoverTextChangedEventHandler HoverTextChanged;

        private void tog_MouseEnter(object sender, MouseEventArgs e)
        {
            if (HoverTextChanged != null)
            {
                // The cast requires the sender to be an ImageToggleButton. When nothing has
                // subscribed, the event is not raised.
                this.HoverTextChanged(((ImageToggleButton)sender).HoverText);
            }
        }

        public void ClearSelections()
        {
            // The chained assignment clears all four toggles with a single false.
            this.togMultiVendor.Checked = this.togPilot.Checked = this.togPrototype.Checked = this.togSingleVendor.Checked = false;
        }
    }
}
