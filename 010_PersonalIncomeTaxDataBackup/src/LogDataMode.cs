/*
 * Represents one log line for display, holding its text and time as strings and raising
 * PropertyChanged with the property name whenever either is set.
 */
using System.ComponentModel;
using System.Windows.Threading;

namespace PersonalIncomeTaxDataBackup
{
    class LogDataMode : INotifyPropertyChanged
    {
        private string _Content;
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
                // Null until a listener subscribes; the check avoids a NullReferenceException.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Content"));
                }
            }
        }

        private string _LogTime;
        public string LogTime
        {
            get
            {
                return _LogTime;
            }
            set
            {
                // LogTime is text, so its format is set by the caller.
                _LogTime = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("LogTime"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
