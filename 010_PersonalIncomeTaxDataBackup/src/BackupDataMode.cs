/*
 * Holds one backup record for display, with the file path, size, time, method, result, computer
 * name, remark and location of a backup, all kept as text. Each property setter stores the new
 * value and then raises PropertyChanged with that property's name, so WPF bindings or any other
 * listener refresh the matching field. The event fires on every assignment, even when the value
 * does not change, and no property depends on another.
 */
using System.ComponentModel;

namespace PersonalIncomeTaxDataBackup
{
    public class BackupDataMode : INotifyPropertyChanged

    {
        /// <summary>
        /// Backing field, written only through FullFileName so that change notification is never
        /// skipped.
        /// </summary>
        private string _FullFileName;

        /// <summary>
        /// 备份文件
        /// </summary>
        public string FullFileName
        {
            get { return _FullFileName; }
            set
            {
                _FullFileName = value;
                // PropertyChanged is null while nothing has subscribed, so this check keeps a set
                // made before binding from throwing.
                if (PropertyChanged != null)
                {
                    // The name passed here must match the property name exactly, or bound views
                    // will not see the change.
                    PropertyChanged(this, new PropertyChangedEventArgs("FullFileName"));
                }
            }
        }

        /// <summary>
        /// Size is stored as preformatted text, so any units or rounding come from whoever sets it.
        /// </summary>
        private string _FileSize;
        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize
        {
            get { return _FileSize; }
            set
            {
                _FileSize = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("FileSize"));
                }
            }
        }

        /// <summary>
        /// Kept as text, so its format is whatever the caller supplies.
        /// </summary>
        private string _BackupTime;

        /// <summary>
        /// 备份时间
        /// </summary>
        public string BackupTime
        {
            get { return _BackupTime; }
            set
            {
                _BackupTime = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupTime"));
                }
            }
        }

        private string _BackupMode;

        /// <summary>
        /// 备份方式
        /// </summary>
        public string BackupMode
        {
            get { return _BackupMode; }
            set
            {
                _BackupMode = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupMode"));
                }
            }
        }

        private string _BackupResult;

        /// <summary>
        /// 备份结果
        /// </summary>
        public string BackupResult
        {
            get { return _BackupResult; }
            set
            {
                _BackupResult = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupResult"));
                }
            }
        }

        private string _BackupComputer;

        /// <summary>
        /// 备份计算机名称
        /// </summary>
        public string BackupComputer
        {
            get { return _BackupComputer; }
            set
            {
                _BackupComputer = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupComputer"));
                }
            }
        }

        private string _BackupRemark;

        /// <summary>
        /// 备注
        /// </summary>
        public string BackupRemark
        {
            get { return _BackupRemark; }
            set
            {
                _BackupRemark = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupRemark"));
                }
            }
        }

        private string _BackupArea;

        /// <summary>
        /// 备份地
        /// </summary>
        public string BackupArea
        {
            get { return _BackupArea; }
            set
            {
                _BackupArea = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("BackupArea"));
                }
            }
        }

        /// <summary>
        /// Raised by every setter in this class; listeners receive the sender and the changed
        /// property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
