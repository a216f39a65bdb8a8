/*
 * Defines a user control with two image-valued dependency properties, Source and SpineBrush, so
 * XAML can set or bind them. Both are registered once in the static constructor with a null
 * default. The CLR wrappers only forward to GetValue and SetValue.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for VolumeBook.xaml
    /// </summary>
    public partial class VolumeBook : UserControl
    {
        /// <summary>
        /// Identifies the <see cref="Source" /> dependency property. 
        /// </summary>
        public static readonly DependencyProperty SourceProperty;
        /// <summary>
        /// Registered below with type ImageSource, the same as Source.
        /// </summary>
        public static readonly DependencyProperty SpineBrushProperty;
        public VolumeBook()
        {
            this.InitializeComponent();
        }

        // This makes the Source property settable from XAML.
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        public ImageSource SpineBrush
        {
            get { return (ImageSource)GetValue(SpineBrushProperty); }
            set { SetValue(SpineBrushProperty, value); }
        }

        /// <summary>
        /// A static constructor runs before any instance exists, so both identifier fields are set
        /// by the time the wrappers call GetValue or SetValue.
        /// </summary>
        static VolumeBook()
        {
            SourceProperty = DependencyProperty.Register("Source", typeof(System.Windows.Media.ImageSource), typeof(VolumeBook), new UIPropertyMetadata(null));
            SpineBrushProperty = DependencyProperty.Register("SpineBrush", typeof(System.Windows.Media.ImageSource), typeof(VolumeBook), new UIPropertyMetadata(null));
        }
    }
}
