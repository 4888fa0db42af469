// Stand-in for the WPF Toolkit charting controls: a plain chart that lists each series' points
// side by side with their values, with the members the report tool uses. Each axis shows as one
// line of text, its title and its range; nothing is scaled, and no axes or lines are drawn.
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    /// <summary>
    /// Holds its series as items and shows them one below the other, with its Axes below them.
    /// </summary>
    public class Chart : ItemsControl
    {
        private static readonly ControlTemplate ChartTemplate = MakeTemplate();

        /// <summary>
        /// Holds only LinearAxis here, unlike the toolkit, whose Chart.Axes is a collection of
        /// IAxis.
        /// </summary>
        private readonly Collection<LinearAxis> axes = new ObservableCollection<LinearAxis>();

        public Chart()
        {
            Template = ChartTemplate;
        }

        public Collection<LinearAxis> Axes
        {
            get { return axes; }
        }

        private static ControlTemplate MakeTemplate()
        {
            FrameworkElementFactory axesList = new FrameworkElementFactory(typeof(ItemsControl));
            axesList.SetValue(DockPanel.DockProperty, Dock.Bottom);
            axesList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Axes") { RelativeSource = RelativeSource.TemplatedParent });
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(axesList);
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            ControlTemplate template = new ControlTemplate(typeof(Chart)) { VisualTree = panel };
            template.Seal();
            return template;
        }
    }

    /// <summary>
    /// Where an axis' orientation lies.
    /// </summary>
    public enum AxisOrientation
    {
        /// <summary>
        /// Only X and Y here, unlike the toolkit, whose AxisOrientation also has None.
        /// </summary>
        X,
        Y
    }

    /// <summary>
    /// Which side of the chart an axis stands on.
    /// </summary>
    public enum AxisLocation
    {
        /// <summary>
        /// Only Left and Right here, unlike the toolkit, whose AxisLocation also has Auto, Top and
        /// Bottom.
        /// </summary>
        Left,
        Right
    }

    /// <summary>
    /// An axis shown as one line of text: its Title and its range from Minimum to Maximum, each
    /// empty where it is automatic (null).
    /// </summary>
    public class LinearAxis : ContentControl
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(AxisOrientation), typeof(LinearAxis));
        public static readonly DependencyProperty LocationProperty =
            DependencyProperty.Register("Location", typeof(AxisLocation), typeof(LinearAxis));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(LinearAxis), new PropertyMetadata(ShowRange));
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double?), typeof(LinearAxis), new PropertyMetadata(ShowRange));
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double?), typeof(LinearAxis), new PropertyMetadata(ShowRange));

        public AxisOrientation Orientation
        {
            get { return (AxisOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public AxisLocation Location
        {
            get { return (AxisLocation)GetValue(LocationProperty); }
            set { SetValue(LocationProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public double? Minimum
        {
            get { return (double?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double? Maximum
        {
            get { return (double?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private static void ShowRange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LinearAxis axis = (LinearAxis)d;
            axis.Content = axis.Title + ": " + axis.Minimum + " .. " + axis.Maximum;
        }
    }

    /// <summary>
    /// Makes one LineDataPoint per item of ItemsSource, styled with DataPointStyle, holding the
    /// values read through IndependentValuePath and DependentValuePath; Title is its header, and
    /// its DependentRangeAxis shows below it.
    /// </summary>
    public class LineSeries : HeaderedItemsControl
    {
        private static readonly ControlTemplate SeriesTemplate = MakeTemplate();

        public static readonly DependencyProperty DataPointStyleProperty =
            DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(LineSeries));
        public static readonly DependencyProperty IndependentValuePathProperty =
            DependencyProperty.Register("IndependentValuePath", typeof(string), typeof(LineSeries));
        public static readonly DependencyProperty DependentValuePathProperty =
            DependencyProperty.Register("DependentValuePath", typeof(string), typeof(LineSeries));
        /// <summary>
        /// Title here is the HeaderedItemsControl Header under another name, unlike the toolkit,
        /// where Series registers Title as a property of its own.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = HeaderProperty.AddOwner(typeof(LineSeries));
        public static readonly DependencyProperty DependentRangeAxisProperty =
            DependencyProperty.Register("DependentRangeAxis", typeof(LinearAxis), typeof(LineSeries));

        static LineSeries()
        {
            ItemsPanelTemplate panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
            panel.Seal();
            ItemsPanelProperty.OverrideMetadata(typeof(LineSeries), new FrameworkPropertyMetadata(panel));
        }

        public LineSeries()
        {
            Template = SeriesTemplate;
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

        public LinearAxis DependentRangeAxis
        {
            get { return (LinearAxis)GetValue(DependentRangeAxisProperty); }
            set { SetValue(DependentRangeAxisProperty, value); }
        }

        private static ControlTemplate MakeTemplate()
        {
            FrameworkElementFactory title = new FrameworkElementFactory(typeof(ContentPresenter));
            title.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            FrameworkElementFactory axis = new FrameworkElementFactory(typeof(ContentPresenter));
            axis.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(DependentRangeAxisProperty));
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(title);
            panel.AppendChild(axis);
            panel.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            ControlTemplate template = new ControlTemplate(typeof(LineSeries)) { VisualTree = panel };
            template.Seal();
            return template;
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
