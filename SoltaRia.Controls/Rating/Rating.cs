/*
 * Draws a row of Maximum star buttons and rebuilds the whole row each time Value or Maximum
 * changes, and once at construction. A click sets Value, which raises the Value change handler,
 * and that redraws the stars.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRia.Controls.Rating
{
    /// <summary>
    /// A row of stars; a click on a star sets Value to its number, a click on the highest set
    /// star clears it.
    /// </summary>
    public class Rating : ContentControl
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(int), typeof(Rating),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((Rating)d).ShowStars()));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(Rating), new PropertyMetadata(5, (d, e) => ((Rating)d).ShowStars()));

        public Rating()
        {
            ShowStars();
        }

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public int Maximum
        {
            get { return (int)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private void ShowStars()
        {
            var stars = new StackPanel { Orientation = Orientation.Horizontal };
            for (int i = 1; i <= Maximum; i++)
            {
                // Copies the loop variable so that each click handler keeps its own star number
                // instead of the shared counter.
                int number = i;
                var star = new Button { Content = number <= Value ? "\u2605" : "\u2606", BorderThickness = new Thickness(0), Background = null };
                // With Value 3, a click on star 3 gives 0 and a click on star 4 gives 4.
                star.Click += (sender, e) => Value = Value == number ? 0 : number;
                stars.Children.Add(star);
            }
            Content = stars;
        }
    }
}
