// Stand-in for the WPF Toolkit charting controls: a plain chart that lists each series' points
// side by side with their values, with the members the report tool uses. It draws no axes or lines.
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Holds its series as items and shows them one below the other.
    /// </summary>
    public class Chart : ItemsControl
    {
    }

    /// <summary>
    /// Makes one LineDataPoint per item of ItemsSource, styled with DataPointStyle, holding the
    /// values read through IndependentValuePath and DependentValuePath; Title is its header.
    /// </summary>
    public class LineSeries : HeaderedItemsControl
    {
        public static readonly DependencyProperty DataPointStyleProperty =
            DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(LineSeries));
        public static readonly DependencyProperty IndependentValuePathProperty =
            DependencyProperty.Register("IndependentValuePath", typeof(string), typeof(LineSeries));
        public static readonly DependencyProperty DependentValuePathProperty =
            DependencyProperty.Register("DependentValuePath", typeof(string), typeof(LineSeries));
        public static readonly DependencyProperty TitleProperty = HeaderProperty.AddOwner(typeof(LineSeries));

        static LineSeries()
        {
            ItemsPanelTemplate panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            panel.Seal();
            ItemsPanelProperty.OverrideMetadata(typeof(LineSeries), new FrameworkPropertyMetadata(panel));
        }

        public Style DataPointStyle
        {
            get { return (Style)GetValue(DataPointStyleProperty); }
            set { SetValue(DataPointStyleProperty, value); }
        }

        public string IndependentValuePath
        {
            get { return (string)GetValue(IndependentValuePathProperty); }
            set { SetValue(IndependentValuePathProperty, value); }
        }

        public string DependentValuePath
        {
            get { return (string)GetValue(DependentValuePathProperty); }
            set { SetValue(DependentValuePathProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is LineDataPoint;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LineDataPoint();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            LineDataPoint point = (LineDataPoint)element;
            if (DataPointStyle != null)
            {
                point.Style = DataPointStyle;
            }
            point.SetBinding(DataPoint.ActualIndependentValueProperty, new Binding(IndependentValuePath) { Source = item });
            point.SetBinding(DataPoint.ActualDependentValueProperty, new Binding(DependentValuePath) { Source = item });
            point.Content = point.ActualIndependentValue + ": " + point.ActualDependentValue;
        }
    }

    /// <summary>
    /// One point of a series with the two values of its item.
    /// </summary>
    public abstract class DataPoint : ContentControl
    {
        public static readonly DependencyProperty ActualIndependentValueProperty =
            DependencyProperty.Register("ActualIndependentValue", typeof(object), typeof(DataPoint));
        public static readonly DependencyProperty ActualDependentValueProperty =
            DependencyProperty.Register("ActualDependentValue", typeof(object), typeof(DataPoint));

        public object ActualIndependentValue
        {
            get { return GetValue(ActualIndependentValueProperty); }
            set { SetValue(ActualIndependentValueProperty, value); }
        }

        public object ActualDependentValue
        {
            get { return GetValue(ActualDependentValueProperty); }
            set { SetValue(ActualDependentValueProperty, value); }
        }
    }

    /// <summary>
    /// A point of a LineSeries.
    /// </summary>
    public class LineDataPoint : DataPoint
    {
    }
}
