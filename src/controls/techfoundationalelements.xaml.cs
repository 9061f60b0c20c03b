/*
 * A panel of four image toggle buttons whose Tag values are integer ids. SelectedItems gathers the
 * ids of the checked buttons. Pointer-enter events are passed on as HoverTextChanged with the
 * button's hover text, and ClearSelections unchecks all four.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace fenrezo.controls
{
    /// <summary>
    /// Interaction logic for techfoundationalelements.xaml
    /// </summary>
    public partial class TechFoundationalElements : UserControl
    {
        public TechFoundationalElements()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A fresh list is built on each read, in the fixed order Comm, Fiscal, Infra, Staff. It is
        /// empty when nothing is checked, and a Tag that is not integer text makes int.Parse throw.
        /// </summary>
        public List<int> SelectedItems
        {
            get
            {
                List<int> _list = new List<int>();
                if (this.togComm.Checked) { _list.Add(int.Parse(this.togComm.Tag.ToString())); }
                if (this.togFiscal.Checked) { _list.Add(int.Parse(this.togFiscal.Tag.ToString())); }
                if (this.togInfra.Checked) { _list.Add(int.Parse(this.togInfra.Tag.ToString())); }
                if (this.togStaff.Checked) { _list.Add(int.Parse(this.togStaff.Tag.ToString())); }
                return _list;
            }
        }

        public delegate void HoverTextChangedEventHandler(string HoverText);
        public event HoverTextChangedEventHandler HoverTextChanged;

        private void tog_MouseEnter(object sender, MouseEventArgs e)
        {
            if (HoverTextChanged != null)
            {
                // The sender must be an ImageToggleButton for the cast to succeed. The event is
                // raised only when there is a subscriber.
                this.HoverTextChanged(((ImageToggleButton)sender).HoverText);
            }
        }

        public void ClearSelections()
        {
            // One chained assignment sets false on all four buttons.
            this.togComm.Checked = this.togInfra.Checked = this.togStaff.Checked = this.togFiscal.Checked = false;
        }
    }
}
