/*
 * Handles the main search window: it lets the user pick filters through four hidden selector
 * controls and a search box, then runs the query and shows the results in a modal dialog. Moving
 * the mouse onto a category label or the search icon shows that label's control, stores it in
 * _activeControl and recolors the labels from that field. The search button and Enter in the
 * search box both run performQuery, which issues two DB.Query calls with the same filters and
 * keyword plus a badge lookup. On construction it also places desktop shortcuts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using fenrezo.controls;
using fenrezo.BLL;
using System.Diagnostics;
using System.Windows.Media;
using System.Reflection;
using System.Deployment.Application;
using System.IO;
using WshShell = IWshRuntimeLibrary.WshShell;
using IWshRuntimeLibrary;

namespace fenrezo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The one selector or search box now visible; null when the entered element matches no
        /// category. Mouse leave leaves it set, so the last chosen category stays shown and
        /// highlighted.
        /// </summary>
        private Control _activeControl;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Both run each time the window is built, but CheckForShortcut acts only on the first
            // run of a network deployment, and CreateShortcut acts only when its .lnk file is
            // absent.
            CheckForShortcut();
            CreateShortcut();
        }

        /// <summary>
        /// Copies the application shortcut to the desktop on first run.
        /// </summary>
        private static void CheckForShortcut()
        {
            // Empty strings mean "attribute not found"; the copy below runs only when both were
            // read.
            string companyName = string.Empty;
            string shortcutName = string.Empty;

            // CurrentDeployment throws when the program was not started through a ClickOnce
            // deployment, so this check must come first.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                if (ApplicationDeployment.CurrentDeployment.IsFirstRun)
                {
                    Assembly curAssembly = Assembly.GetExecutingAssembly();

                    if (Attribute.IsDefined(curAssembly, typeof(AssemblyCompanyAttribute)))
                    {
                        companyName = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(curAssembly,
                          typeof(AssemblyCompanyAttribute))).Company;
                    }

                    if (Attribute.IsDefined(curAssembly, typeof(AssemblyDescriptionAttribute)))
                    {
                        shortcutName = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(curAssembly,
                          typeof(AssemblyDescriptionAttribute))).Description;
                    }
                    if (companyName != string.Empty && shortcutName != string.Empty)
                    {
                        // For description "X" and company "C", the desktop gets X.appref-ms,
                        // copied from C\X.appref-ms under the Start menu Programs folder.
                        string newFileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\" +
                          shortcutName + ".appref-ms";
                        string oldFileName = Environment.GetFolderPath(Environment.SpecialFolder.Programs) +
                          @"\" + companyName + @"\" + shortcutName + ".appref-ms";
                        // Overwrite is true so a later first run replaces an existing desktop
                        // copy; the source file must exist, as File.Copy throws otherwise and
                        // nothing here catches it.
                        System.IO.File.Copy(oldFileName, newFileName, true);
                    }

                }
            }
        }

        /// <summary>
        /// Creates a desktop shortcut for this application.
        /// </summary>
        private void CreateShortcut()
        {
            // The icon below is looked up in the same folder as this file.
            string sAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            var sRoot = System.IO.Path.GetDirectoryName(sAppPath);
            // The COM SpecialFolders.Item call takes its key by ref as an object, hence the boxed
            // string.
            object desktopFolderName = "Desktop";
            var shell = new WshShell();
            string shortcutAddress = (string)shell.SpecialFolders.Item(ref desktopFolderName) +
                @"\TTAFT.lnk";

            // An existing shortcut of this name is left as it is, even if it points elsewhere.
            if (!System.IO.File.Exists(shortcutAddress))
            {
                // The shortcut does not exist, so create a new one
                var shortcut = (IWshShortcut)shell.CreateShortcut(shortcutAddress);
                shortcut.Description = "PELTELIN TTAFT";
                shortcut.IconLocation = System.IO.Path.Combine(sRoot, @"PELTELIN-CO_Tech in Transit Graphics_App Icon.ico");
                shortcut.TargetPath = sAppPath;
                shortcut.Save();
            }
        }

        /// <summary>
        /// Handles the mouse entering each category.
        /// </summary>
        private void lblCategory_MouseEnter(object sender, MouseEventArgs e)
        {
            // hide all controls whenever a category is entered
            this.ctlTechCategorySelector.Visibility = Visibility.Hidden;
            // All five are hidden first so that at most one is visible after the switch.
            this.ctlTechnologyTypeSelector.Visibility = Visibility.Hidden;
            this.ctlTechFoundationalElementsSelector.Visibility = Visibility.Hidden;
            this.ctlTechReadinessSelector.Visibility = Visibility.Hidden;
            this.txtSearch.Visibility = Visibility.Hidden;

            // show the control based on the element entered
            switch (((FrameworkElement)sender).Name)
            {
                // These cases match the x:Name of the element that raised the event; renaming an
                // element in the XAML without changing its case here leaves nothing shown.
                case "lblTechnologyCategory":
                    _activeControl = this.ctlTechCategorySelector;
                    break;

                case "lblTypeOfTechnology":
                    _activeControl = this.ctlTechnologyTypeSelector;
                    break;

                case "lblFoundationalElements":
                    _activeControl = this.ctlTechFoundationalElementsSelector;
                    break;

                case "lblTechReadiness":
                    _activeControl = this.ctlTechReadinessSelector;
                    break;

                case "imgSearch":
                    _activeControl = this.txtSearch;
                    break;

                // Any other sender clears the active control, so nothing is shown and every label
                // turns gray.
                default:
                    _activeControl = null;
                    break;
            }

            if (_activeControl != null)
                _activeControl.Visibility = Visibility.Visible;

            // Runs after _activeControl is set so the highlight matches the control just shown.
            setActiveLabel();
        }

        /// <summary>
        /// Handles mouse leave for each category.
        /// </summary>
        private void lblCategory_MouseLeave(object sender, MouseEventArgs e)
        {
            // Recolors from the unchanged _activeControl, so the highlight stays on the last
            // entered category.
            setActiveLabel();
        }

        /// <summary>
        /// Marks a category "selected" when something new is chosen.
        /// </summary>
        private void setActiveLabel()
        {
            // Everything is reset to gray first, then at most one item is turned cyan below.
            this.lblTechnologyCategory.Foreground = Brushes.Gray;
            this.lblTypeOfTechnology.Foreground = Brushes.Gray;
            this.lblFoundationalElements.Foreground = Brushes.Gray;
            this.lblTechReadiness.Foreground = Brushes.Gray;

            // reset
            imgSearch.Source = (ImageSource)this.FindResource("PELTELIN_Search_Icon_Gray");

            if (_activeControl != null)
            {
                if (this.ctlTechCategorySelector == _activeControl)
                {
                    this.lblTechnologyCategory.Foreground = Brushes.Cyan;
                }
                else if (this.ctlTechnologyTypeSelector == _activeControl)
                {
                    this.lblTypeOfTechnology.Foreground = Brushes.Cyan;
                }
                else if (this.ctlTechFoundationalElementsSelector == _activeControl)
                {
                    this.lblFoundationalElements.Foreground = Brushes.Cyan;
                }
                else if (this.ctlTechReadinessSelector == _activeControl)
                {
                    this.lblTechReadiness.Foreground = Brushes.Cyan;
                }
                else if (this.txtSearch == _activeControl)
                {
                    // The search entry is an image, so its highlight swaps the image resource
                    // instead of a foreground; FindResource throws if the key is missing.
                    imgSearch.Source = (ImageSource)this.FindResource("PELTELIN_Search_Icon_Cyan");
                }
            }
        }

        /// <summary>
        /// Runs a search based on the selected filter items.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Same path as pressing Enter in the search box.
            performQuery();
        }

        /// <summary>
        /// Clears all filters.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // clear
            ctlTechCategorySelector.ClearSelections();
            // Clears every input performQuery reads, so the next query runs with no filters and an
            // empty keyword.
            ctlTechFoundationalElementsSelector.ClearSelections();
            ctlTechnologyTypeSelector.ClearSelections();
            ctlTechReadinessSelector.ClearSelections();
            txtSearch.Clear();
        }

        /// <summary>
        /// Fires when a mouse is hovering over elements of the available controls.
        /// </summary>
        private void ctlSelector_HoverTextChanged(string HoverText)
        {
            // Shows the hover text the selectors report in the message label.
            lblMessage.Content = HoverText;
        }


        /// <summary>
        /// Opens the user guide.
        /// </summary>
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The file beside the program opens through the shell's file association.
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TTFAFT_UserGuide.pdf"));
        }

        /// <summary>
        /// Opens the transit technology primer document.
        /// </summary>
        private void btnShowPrimer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Process.Start opens the file beside the program through its shell file association;
            // a failure here is not caught.
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transit Technology Primer Final Report.pdf"));
        }

        /// <summary>
        /// Enter to search.
        /// </summary>
        private void txtSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Enter runs the query; other keys just edit the text.
            if (e.Key == Key.Enter)
            {
                performQuery();
            }
        }


        /// <summary>
        /// Runs the query for lit review and vendor listings.
        /// </summary>
        private void performQuery()
        {
            // Any exception from the queries or the dialog ends in a message box rather than
            // leaving the handler.
            try
            {
                // query vendors and lit reviews
                var vendors = DB.Query(
                    this.ctlTechCategorySelector.SelectedItems,
                    this.ctlTechFoundationalElementsSelector.SelectedItems,
                    this.ctlTechReadinessSelector.SelectedItems,
                    this.ctlTechnologyTypeSelector.SelectedItems,
                    this.txtSearch.Text,
                    true);

                // Identical to the call above except for the last argument, which selects which
                // result set comes back.
                var litReviews = DB.Query(
                    this.ctlTechCategorySelector.SelectedItems,
                    this.ctlTechFoundationalElementsSelector.SelectedItems,
                    this.ctlTechReadinessSelector.SelectedItems,
                    this.ctlTechnologyTypeSelector.SelectedItems,
                    this.txtSearch.Text,
                    false);

                // query badges
                var badges = DB.GetBadgeImages();

                // The title and SetText both show the sum of the two tables; for example 3 vendors
                // and 5 lit reviews give 8.
                QueryResults resultsWindow = new QueryResults()
                {
                    ResultsVendors = vendors,
                    ResultsLitReviews = litReviews,
                    ResultsVendorBadges = badges,
                    Title = string.Format("Query Results: {0} records returned.", vendors.Rows.Count
                        + litReviews.Rows.Count),
                };

                resultsWindow.SetText(string.Format("{0} Total Results Retrieved", litReviews.Rows.Count + vendors.Rows.Count));
                // Passed on so the results window can build its web search from the same keyword.
                resultsWindow.Keyword = this.txtSearch.Text;
                // ShowDialog blocks until the results window closes.
                resultsWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                // The missing OLE DB provider is recognised only by this substring of the
                // exception message.
                if (ex.Message.Contains("'Microsoft.ACE.OLEDB.12.0' provider is not registered"))
                {
                    if (MessageBox.Show("In order to use this functionality, you may need to install an Access Database Engine. Visit https://www.microsoft.com/en-us/download/details.aspx?id=13255 to download it. Would you like to go there now?", "Missing Access Engine", 
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Opens the download page only after the user answers Yes.
                        Process.Start("https://www.microsoft.com/en-us/download/details.aspx?id=13255");
                    }
                }
                else
                {
                    // Any other error just shows its message.
                    MessageBox.Show(ex.Message);
                }
            }
        }
    }
}
