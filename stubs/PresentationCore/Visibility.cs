// Stand-in for WPF's System.Windows.Visibility, so that the tests can load the model under Mono.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
