using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.DataVisualization.Charting;
using CommonServiceLocator;
using WpfReport.ViewModel;
namespace WpfReport
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Main Window X86 WPF application. 
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Identify the hydrant number when a point is clicked 
        /// </summary>
        /// <param name="sender">object calling the function</param>
        /// <param name="e">WPF event parameters</param>
        protected void HandleFlowClick(object sender, MouseButtonEventArgs e)
        {
            // sender is null when this handler is attached to anything other than a LineDataPoint,
            // and that null is passed on unchanged.
            LineDataPoint ldp = sender as LineDataPoint;
            // Needs ServiceLocator.Current set up with a MainViewModel before any point is
            // clicked.
            MainViewModel mvm = ServiceLocator.Current.GetInstance<MainViewModel>();
            mvm.SelectedFlowDataPoint(ldp);
        }
        /// <summary>
        /// Identify the hydrant number when a point is clicked 
        /// </summary>
        /// <param name="sender">object calling the function</param>
        /// <param name="e">WPF event parameters</param>
        protected void HandlePressureClick(object sender, MouseButtonEventArgs e)
        {
            // Same lookup as HandleFlowClick, routed to the pressure selection.
            LineDataPoint ldp = sender as LineDataPoint;
            MainViewModel mvm = ServiceLocator.Current.GetInstance<MainViewModel>();
            mvm.SelectedPressureDataPoint(ldp);
        }
    }
}
