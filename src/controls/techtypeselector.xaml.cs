/*
 * A panel of three image toggle buttons, whose Tag values are integer ids. SelectedItems lists the
 * ids of the checked buttons. Pointer-enter events are passed on as HoverTextChanged carrying the
 * button's hover text, and ClearSelections unchecks all three.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace fenrezo.controls
{
    /// <summary>
    /// Interaction logic for techtypeselector.xaml
    /// </summary>
    public partial class TechnologyTypeSelector : UserControl
    {
        public TechnologyTypeSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new list is built on each read, in the order BackOffice, OnVehicle, Roadside. For
        /// example, with only Roadside checked it holds one id. The list is empty when none is
        /// checked.
        /// </summary>
        public List<int> SelectedItems
        {
            get
            {
                List<int> _list = new List<int>();
                if (this.togBackOffice.Checked) { _list.Add(int.Parse(this.togBackOffice.Tag.ToString())); }
                if (this.togOnVehicle.Checked) { _list.Add(int.Parse(this.togOnVehicle.Tag.ToString())); }
                if (this.togRoadside.Checked) { _list.Add(int.Parse(this.togRoadside.Tag.ToString())); }
                return _list;
            }
        }

        public delegate void HoverTextChangedEventHandler(string HoverText);
        public event HoverTextChangedEventHandler HoverTextChanged;

        private void tog_MouseEnter(object sender, MouseEventArgs e)
        {
            if ( HoverTextChanged != null )
            {
                // The sender is cast to ImageToggleButton to read its HoverText. The null check
                // keeps the event from being raised with no subscribers.
                this.HoverTextChanged(((ImageToggleButton)sender).HoverText);
            }
        }

        public void ClearSelections()
        {
            // The chained assignment sets all three toggles to false.
            this.togBackOffice.Checked = this.togOnVehicle.Checked = this.togRoadside.Checked = false;
        }
    }
}
