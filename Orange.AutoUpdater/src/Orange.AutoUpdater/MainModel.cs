/*
 * Holds the state that the update window shows and tells bound controls when it changes. Each
 * setter stores its value and then raises PropertyChanged with the property's name, even when the
 * new value equals the old one. The names are passed as string literals, so a property renamed
 * without its string no longer refreshes its bindings.
 */
using System.ComponentModel;
using System.Drawing;

namespace Orange.AutoUpdater
{
    /// <summary>
    /// Stato mostrato dalla finestra dell'aggiornamento
    /// </summary>
    public class MainModel : INotifyPropertyChanged
    {
        private string appName;
        private string version;
        private string description;
        private string installingVersion;
        private string errorDescription;
        private int progressMaximum;
        private int progressValue;
        /// <summary>
        /// A System.Drawing.Color, so until it is set it holds default(Color), which is
        /// Color.Empty.
        /// </summary>
        private Color progressForeground;

        public event PropertyChangedEventHandler PropertyChanged;

        public string AppName
        {
            get { return appName; }
            set { appName = value; OnPropertyChanged("AppName"); }
        }

        public string Version
        {
            get { return version; }
            set { version = value; OnPropertyChanged("Version"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; OnPropertyChanged("Description"); }
        }

        public string InstallingVersion
        {
            get { return installingVersion; }
            set { installingVersion = value; OnPropertyChanged("InstallingVersion"); }
        }

        public string ErrorDescription
        {
            get { return errorDescription; }
            set { errorDescription = value; OnPropertyChanged("ErrorDescription"); }
        }

        public int ProgressMaximum
        {
            get { return progressMaximum; }
            set { progressMaximum = value; OnPropertyChanged("ProgressMaximum"); }
        }

        public int ProgressValue
        {
            get { return progressValue; }
            set { progressValue = value; OnPropertyChanged("ProgressValue"); }
        }

        public Color ProgressForeground
        {
            get { return progressForeground; }
            set { progressForeground = value; OnPropertyChanged("ProgressForeground"); }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot make the call fail on null. With no subscribers nothing is
        /// raised.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
