/*
 * Extends the charting toolkit's column series so that its axes come from the hosting chart
 * instead of being built from the data. When axes are requested, it takes on the first data
 * point's data context and subscribes to scroll notifications from any scrollable category axis
 * already on the chart. It then binds its independent axis properties to category values exposed
 * by the chart's data context. Two static helper classes sit beside the series.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Data;

namespace SoltaRia.GALRILOR.Presentation
{
    public class ScrollableColumnSeries : ColumnSeries
    {
        private Panel plotArea;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The templated parent must be a Panel, or this cast throws an InvalidCastException.
            plotArea = (Panel)TemplatedParent;
        }

        protected override void GetAxes(DataPoint firstDataPoint)
        {
            DataContext = firstDataPoint.DataContext;
            // With no parent chart, the series still takes the data point's context but gets no
            // axis bindings.
            var parentChart = this.ParentChart() as Chart;
            if (parentChart != null)
            {
                foreach (IAxis item in parentChart.ActualAxes)
                {
                    ScrollableCategoryAxis scrollableAxis = item as ScrollableCategoryAxis;
                    if (scrollableAxis != null)
                    {
                        scrollableAxis.ScrollChanged += ScrollableCategoryAxis_ScrollChanged;
                    }
                }

                // Both bindings resolve against the chart's own data context. The independent and
                // actual independent axis share the Categories value, while the range axis follows
                // CategoriesShow.
                Binding categoryAxisBinding = new Binding("(DataContext).Categories")
                {
                    Source = parentChart
                };

                Binding categoryShowAxisBinding = new Binding("(DataContext).CategoriesShow")
                {
                    Source = parentChart
                };

                SetBinding(IndependentAxisProperty, categoryAxisBinding);
                SetBinding(ActualIndependentAxisProperty, categoryAxisBinding);
                SetBinding(ActualIndependentRangeAxisProperty, categoryShowAxisBinding);
            }
        }

        private void ScrollableCategoryAxis_ScrollChanged(object sender, EventArgs e)
        {
        }

        protected override void UpdateDataPoint(DataPoint dataPoint)
        {
        }

        private bool IncludeSeries(ColumnSeries series)
        {
            return true;
        }

    }

    public static class EnumerableFunctions
    {
        public static int IndexOf(this IEnumerable that, object value)
        {
            return 0;

        }
    }

    public static class ValueHelper
    {
        public static bool CanGraph(double value)
        {
            return true;
        }

        public static double ToDouble(object value)
        {
            return 0;
        }

    }
}
