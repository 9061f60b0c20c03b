using System;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using fenrezo.BLL;
using System.IO;
using System.Data;

namespace fenrezo
{
    /// <summary>
    /// Interaction logic for QueryResults.xaml
    /// </summary>
    public partial class QueryResults : Window
    {
        /// <summary>
        /// Badge rows keyed by ID with an ImageName column. This must be set before the window is
        /// shown, because ListViewItem_Loaded filters it without a null check.
        /// </summary>
        private DataTable _badges;

        /// <summary>
        /// Constructor.
        /// </summary>
        public QueryResults()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the vendor results and shows their count in the tab header.
        /// </summary>
        public DataTable ResultsVendors
        {
            set
            {
                lvwResultsVendors.ItemsSource = value.DefaultView;
                // The header counts DefaultView.Count, which reflects any row filter on the view
                // rather than Rows.Count. A null table throws here.
                tabVendors.Header = (string.Format("Vendors ({0})", value.DefaultView.Count));
            }
        }

        /// <summary>
        /// Sets the lit review results and shows their count in the tab header.
        /// </summary>
        public DataTable ResultsLitReviews
        {
            set
            {
                lvwResultsLitReviews.ItemsSource = value.DefaultView;
                tabLitReviews.Header = (string.Format("Lit Reviews ({0})", value.DefaultView.Count));
            }
        }

        /// <summary>
        /// Assigns vendor badge images.
        /// </summary>
        public DataTable ResultsVendorBadges
        {
            set
            {
                _badges = value;
            }
        }

        /// <summary>
        /// Shows the number of records retrieved.
        /// </summary>
        /// <param name="Text">Text to set.</param>
        public void SetText(string Text)
        {
            lblInfo.Content = Text;
        }

        /// <summary>
        /// Gets/sets keyword(s) used to filter the results.
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// Closes this window.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs a web search for the keyword.
        /// </summary>
        private void SearchGoogleCommand(object sender, RequestNavigateEventArgs e)
        {
            // The whole phrase is URL-encoded, so spaces become '+'. For example, "bus" gives
            // "transit+technology+bus", and a null Keyword gives "transit+technology+".
            var searchText = WebUtility.UrlEncode(string.Format(
                "transit technology {0}",
                Keyword));

            // This is plain concatenation, so the link's URI must end where the query value
            // begins.
            Process.Start(e.Uri.AbsoluteUri + searchText);
        }

        /// <summary>
        /// Opens a report or research document.
        /// </summary>
        private void ShowRelatedDocumentsCommand(object sender, RequestNavigateEventArgs e)
        {
            // This is a string join, not a path combine, so BaseDocumentURL must end with a
            // separator.
            Process.Start(fenrezo.Properties.Settings.Default.BaseDocumentURL +
                "Documents/" + e.Uri.ToString());
        }

        /// <summary>
        /// Opens the vendor's website.
        /// </summary>
        private void ShowVendorURL(object sender, RequestNavigateEventArgs e)
        {
            if (e.Uri != null)
            {
                Process.Start(e.Uri.ToString());
            }
        }

        /// <summary>
        /// Opens the website, abstract or document of the selected item.
        /// </summary>
        private void ShowDocumentCommand(object sender, RequestNavigateEventArgs e)
        {
            var dataRow = (((Hyperlink)sender).DataContext as DataRowView);

            // Only the sources table has source_description. Its rows open as a website or an
            // abstract, and rows from any other table open as documents.
            if (dataRow.DataView.Table.Columns.Contains("source_description"))
            {
                // Only the exact value "Website" opens the URI as is. Every other value, including
                // DBNull (which gives ""), is treated as an abstract file name.
                if (dataRow["source_description"].ToString() == "Website")
                {
                    Process.Start(e.Uri.ToString());
                    return;
                }
                Process.Start(fenrezo.Properties.Settings.Default.BaseDocumentURL + "Abstracts/" + e.Uri.ToString());
                return;
            }
            Process.Start(fenrezo.Properties.Settings.Default.BaseDocumentURL + "Documents/" + e.Uri.ToString());
        }

        /// <summary>
        /// Loads the sources based on the vendor_id.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var selectedRow = (((ListViewItem)sender).DataContext as DataRowView);
            // The unboxing cast requires an Int32 id column, and any other type throws
            // InvalidCastException.
            var id = (int)selectedRow["id"];
            // Sources are fetched again on every press, and they replace the links list for the
            // pressed vendor.
            DataTable sources = DB.GetSources(id);
            this.lvwResultsVendors_Links.ItemsSource = sources.DefaultView;
        }

        /// <summary>
        /// Loads the vendor's badges.
        /// </summary>
        private void ListViewItem_Loaded(object sender, RoutedEventArgs e)
        {
            ListViewItem item = (ListViewItem)sender;

            var id = ((DataRowView)item.DataContext)["id"];

            StackPanel stackPanel = item.FindVisualChild<StackPanel>("gridBadges");

            // The item may load again (for example after switching tabs), so its badges are
            // rebuilt rather than added twice.
            stackPanel.Children.Clear();

            // The id's text is embedded in the filter, so 42 gives "ID = 42". A vendor with no
            // badge rows adds no images.
            foreach (var row in _badges.Select(string.Format("ID = {0}", id)))
            {
                // The path resolves against the program's folder, whatever the working directory.
                // For example, ImageName "X" gives <program folder>\Resources\Thumbnails\PNG\X.png.
                BitmapImage bitmap = new BitmapImage(new Uri(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    @"Resources\Thumbnails\PNG",
                    row["ImageName"] + ".png")));

                // create the tooltip
                ToolTip toolTip = new ToolTip();
                toolTip.Content = row["ImageName"];

                // create the image
                Image image = new Image();
                image.ToolTip = toolTip;
                image.Source = bitmap;

                // add the image
                stackPanel.Children.Add(image);
            }
        }
    }
}
