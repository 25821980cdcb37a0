/*
 * Holds one task's display state for WPF data binding. Each property setter stores the new value
 * and raises PropertyChanged with that property's name, so bound controls refresh. Times,
 * durations and the task state are kept as strings. The Boolean flags and their Visibility
 * counterparts are separate properties that nothing here keeps in step.
 */
using System.ComponentModel;
using System.Windows;

namespace TomatoClock
{
    public class TaskMode : INotifyPropertyChanged
    {
        private string _Id;
        /// <summary>
        /// Id
        /// </summary>
        public string Id
        {
            get => _Id;
            set
            {
                _Id = value;
                // The string passed to PropertyChangedEventArgs must equal the property name
                // exactly, or bindings to Id will not update, so renaming the property means
                // renaming this literal too. The event fires on every set, even when the value is
                // unchanged.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Id"));
            }
        }


        private bool _IsStart;
        /// <summary>
        /// IsStart
        /// </summary>
        public bool IsStart
        {
            get => _IsStart;
            set
            {
                _IsStart = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsStart"));
            }
        }

        /// <summary>
        /// Setting IsStart does not change IsStartVisible; code that updates one must set the other
        /// itself for the UI to agree.
        /// </summary>
        private Visibility _IsStartVisible;
        /// <summary>
        /// IsStartVisible
        /// </summary>
        public Visibility IsStartVisible
        {
            get => _IsStartVisible;
            set
            {
                _IsStartVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsStartVisible"));
            }
        }

        private bool _IsFinish;
        /// <summary>
        /// IsFinish
        /// </summary>
        public bool IsFinish
        {
            get => _IsFinish;
            set
            {
                _IsFinish = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsFinish"));
            }
        }

        private Visibility _IsFinishVisible;
        /// <summary>
        /// IsFinishVisible
        /// </summary>
        public Visibility IsFinishVisible
        {
            get => _IsFinishVisible;
            set
            {
                _IsFinishVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsFinishVisible"));
            }
        }

        /// <summary>
        /// IsSuspend has no Visibility partner, unlike IsStart and IsFinish.
        /// </summary>
        private bool _IsSuspend;
        /// <summary>
        /// IsSuspend
        /// </summary>
        public bool IsSuspend
        {
            get => _IsSuspend;
            set
            {
                _IsSuspend = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSuspend"));
            }
        }

        private string _TaskContent;
        /// <summary>
        /// TaskContent
        /// </summary>
        public string TaskContent
        {
            get => _TaskContent;
            set
            {
                _TaskContent = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TaskContent"));
            }
        }

        /// <summary>
        /// Duration and passed time are strings, so any arithmetic on them needs parsing by the
        /// caller.
        /// </summary>
        private string _TaskDuration;
        /// <summary>
        /// TaskDuration
        /// </summary>
        public string TaskDuration
        {
            get => _TaskDuration;
            set
            {
                _TaskDuration = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TaskDuration"));
            }
        }

        private string _PassedTime;
        /// <summary>
        /// PassedTime
        /// </summary>
        public string PassedTime
        {
            get => _PassedTime;
            set
            {
                _PassedTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PassedTime"));
            }
        }

        /// <summary>
        /// StartTime, EndTime and CreateTime hold already formatted text; no date parsing or
        /// validation happens in this class.
        /// </summary>
        private string _StartTime;
        /// <summary>
        /// StartTime
        /// </summary>
        public string StartTime
        {
            get => _StartTime;
            set
            {
                _StartTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("StartTime"));
            }
        }

        private string _EndTime;
        /// <summary>
        /// EndTime
        /// </summary>
        public string EndTime
        {
            get => _EndTime;
            set
            {
                _EndTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EndTime"));
            }
        }

        /// <summary>
        /// TaskState is free text; no set of allowed values is enforced here.
        /// </summary>
        private string _TaskState;
        /// <summary>
        /// TaskState
        /// </summary>
        public string TaskState
        {
            get => _TaskState;
            set
            {
                _TaskState = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TaskState"));
            }
        }

        private string _RemindTime;
        /// <summary>
        /// RemindTime
        /// </summary>
        public string RemindTime
        {
            get => _RemindTime;
            set
            {
                _RemindTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RemindTime"));
            }
        }

        private string _CreateTime;
        /// <summary>
        /// CreateTime
        /// </summary>
        public string CreateTime
        {
            get => _CreateTime;
            set
            {
                _CreateTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CreateTime"));
            }
        }


        /// <summary>
        /// Every setter invokes this through ?., so changes made before any binding subscribes
        /// raise nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
