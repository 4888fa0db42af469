using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using WpfReport.Model;

namespace WpfReport.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // Resolves view models from SimpleIoc's default container.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Registered once, so Main returns the same instance on every access. Its constructor,
            // including settings load and license dialog, runs only at first access.
            SimpleIoc.Default.Register<MainViewModel>();
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
