using System.ComponentModel;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>Base of the view model classes whose changes the views follow.</summary>
    public abstract class NotifyingObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify( string propertyName )
        {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }
    }
}
