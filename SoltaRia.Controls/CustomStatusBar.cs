using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoltaRia.Controls
{
    /// <summary>
    /// A status bar with one message, and a running bar beside it while a job is under way.
    /// </summary>
    public class CustomStatusBar : StatusBar
    {
        private readonly TextBlock message = new TextBlock();
        private readonly ProgressBar animation = new ProgressBar { IsIndeterminate = true, Width = 80, Height = 12, Visibility = Visibility.Collapsed };

        public CustomStatusBar()
        {
            Items.Add(new StatusBarItem { Content = animation });
            Items.Add(new StatusBarItem { Content = message });
        }

        public string StatusBarMessage
        {
            get { return message.Text; }
            set { message.Text = value; }
        }

        public bool StatusBarIsAnimated
        {
            get { return animation.Visibility == Visibility.Visible; }
            set { animation.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
    }
}
