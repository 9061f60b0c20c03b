/*
 * A user control that wraps an inner toggle named tog and exposes properties for hover text, a
 * checked state and three images (enabled unchecked, disabled unchecked, enabled checked). The
 * text and images are dependency properties, so markup, styles and bindings can set them. The
 * checked state is passed straight through to tog. The selector controls in this program read
 * Checked to build their selections and read HoverText when the pointer enters a button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace fenrezo.controls
{
    /// <summary>
    /// Interaction logic for ImageToggleButton.xaml
    /// </summary>
    public partial class ImageToggleButton : UserControl
    {
        public ImageToggleButton()
        {
            // This loads the control's markup and creates tog, so it must run before Checked is
            // read or set.
            InitializeComponent();
        }

        /// <summary>
        /// The value is kept in HoverTextProperty rather than a field, so markup can set or bind
        /// it. The selector controls pass it on through their HoverTextChanged events.
        /// </summary>
        public string HoverText
        {
            get { return (string)this.GetValue(HoverTextProperty); }
            set { this.SetValue(HoverTextProperty, value); }
        }

        /// <summary>
        /// This is read and written through EnabledUncheckedProperty. The other two image
        /// properties follow the same pattern, each with its own dependency property.
        /// </summary>
        public ImageSource EnabledUncheckedImage
        {
            get { return (ImageSource)this.GetValue(EnabledUncheckedProperty); }
            set { this.SetValue(EnabledUncheckedProperty, value); }
        }

        public ImageSource DisabledUncheckedImage
        {
            get { return (ImageSource)this.GetValue(DisabledUncheckedProperty); }
            set { this.SetValue(DisabledUncheckedProperty, value); }
        }

        public ImageSource EnabledCheckedImage
        {
            get { return (ImageSource)this.GetValue(EnabledCheckedProperty); }
            set { this.SetValue(EnabledCheckedProperty, value); }
        }

        /// <summary>
        /// The state lives on tog itself, so setting this changes the visible toggle at once. The
        /// cast needs tog.IsChecked to hold true or false; a null value would throw.
        /// </summary>
        public bool Checked
        {
            get { return (bool)tog.IsChecked; }
            set { tog.IsChecked = value; }
        }
    
        /// <summary>
        /// This is registered without metadata, so the default value is null until markup sets it.
        /// </summary>
        public static readonly DependencyProperty HoverTextProperty =
        DependencyProperty.Register("HoverText", typeof(string), typeof(ImageToggleButton));

        #region EnabledUnchecked Dep Prop

        public static readonly DependencyProperty EnabledUncheckedProperty =
        DependencyProperty.Register("EnabledUncheckedImage", typeof(ImageSource), typeof(ImageToggleButton),
         new PropertyMetadata(onEnabledUncheckedChangedCallback));

        private static void onEnabledUncheckedChangedCallback(DependencyObject dobj,
            DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region DisabledUnchecked Dep Prop

        public static readonly DependencyProperty DisabledUncheckedProperty =
        DependencyProperty.Register("DisabledUncheckedImage", typeof(ImageSource), typeof(ImageToggleButton),
         new PropertyMetadata(onDisabledUncheckedChangedCallback));

        private static void onDisabledUncheckedChangedCallback(DependencyObject dobj,
            DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region EnabledChecked Dep Prop

        public static readonly DependencyProperty EnabledCheckedProperty =
        DependencyProperty.Register("EnabledCheckedImage", typeof(ImageSource), typeof(ImageToggleButton),
         new PropertyMetadata(onEnabledCheckedChangedCallback));

        private static void onEnabledCheckedChangedCallback(DependencyObject dobj,
            DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        #region Checked Dep Prop

        public static readonly DependencyProperty CheckedProperty =
        DependencyProperty.Register("Checked", typeof(bool), typeof(ImageToggleButton),
         new PropertyMetadata(onCheckedChangedCallback));

        private static void onCheckedChangedCallback(DependencyObject dobj,
            DependencyPropertyChangedEventArgs args)
        {
        }
        #endregion

        private void ToggleButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
