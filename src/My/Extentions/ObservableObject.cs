/*
 * Lets derived classes raise PropertyChanged by property name through the protected ChangedEvent
 * method, with no effect when nothing is subscribed.
 */
using System.ComponentModel;


namespace My.Extentions
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void ChangedEvent(string propertyName)
        {
            // The local copy keeps a handler that unsubscribes between the null check and the call
            // from causing a null reference.
            var temp = PropertyChanged;

            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
