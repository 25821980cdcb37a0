/*
 * Plain data holders for WPF binding: one row of a check result with its button and pass/fail
 * visibilities, the visibility and progress state of a download panel, and one entry of a download
 * list with its file details and per-row button visibilities. All three implement
 * INotifyPropertyChanged, yet every property setter only writes its backing field, so a bound
 * control sees a new value only when the binding reads the property again. The last two classes
 * carry an OnPropertyChanged helper that none of their setters calls. Every Visibility field
 * starts at Visible, the enum's zero value, until a caller sets it.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace TaxBrowser.VModels
{
    /// <summary>
    /// One result line of a check; it declares the PropertyChanged event but has no method to raise
    /// it, and since a C# event can only be raised inside its declaring class, nothing outside can
    /// fire it.
    /// </summary>
    public class DetectionInfoMode: INotifyPropertyChanged
    {

        #region 属性
        /// <summary>
        /// 检查属性
        /// </summary>
        private string _detectionPName;
        public string DetectionPName
        {
            get => _detectionPName;
            set => _detectionPName = value;
        }
        /// <summary>
        /// 检查结果
        /// </summary>
        private string _detectionResult;
        public string DetectionResult
        {
            get => _detectionResult;
            set => _detectionResult = value;
        }
        /// <summary>
        /// 按钮属性
        /// </summary>
        private string _buttonName;
        public string ButtonName
        {
            get => _buttonName;
            set => _buttonName = value;
        }
        /// <summary>
        /// 检查通过执行属性
        /// </summary>
        private Visibility _isTrueVisible;
        /// <summary>
        /// IsTrueVisible and IsFalseVisible are separate values, so a caller showing one outcome
        /// must also set the other to hide it; left unset, both are Visible.
        /// </summary>
        public Visibility IsTrueVisible
        {
            get => _isTrueVisible;
            set => _isTrueVisible = value;
        }
        /// <summary>
        /// FixVisible is independent of the two outcome visibilities and likewise defaults to
        /// Visible.
        /// </summary>
        private Visibility _fixVisible;
        public Visibility FixVisible
        {
            get => _fixVisible;
            set => _fixVisible = value;
        }

        /// <summary>
        /// 检查未通过执行属性
        /// </summary>
        private Visibility _isFalseVisible;
        public Visibility IsFalseVisible
        {
            get => _isFalseVisible;
            set => _isFalseVisible = value;
        }
        #endregion


        public event PropertyChangedEventHandler? PropertyChanged;
    }

    /// <summary>
    /// Display state of one download panel: three Visibility switches for the open button, progress
    /// bar and waiting bar, plus a numeric State, an Index, a caption and an image path.
    /// </summary>
    public class DownloadStateModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 下载组件执行属性【打开安装包】
        /// </summary>
        private Visibility _openVis;
        public Visibility OpenVis
        {
            get => _openVis;
            set => _openVis = value;
        }

        /// <summary>
        /// 下载组件执行属性【进度条】
        /// </summary>
        private Visibility _jbVis;
        public Visibility JbVis
        {
            get => _jbVis;
            set => _jbVis = value;
        }

        /// <summary>
        /// 下载组件执行属性【进度条待定属性】
        /// </summary>
        private Visibility _waitVis;
        public Visibility WaitVis
        {
            get => _waitVis;
            set => _waitVis = value;
        }



        /// <summary>
        /// 工具下载状态属性
        /// </summary>
        private double _state;
        /// <summary>
        /// State is stored exactly as given with no clamping, so any range check is left to the
        /// caller.
        /// </summary>
        public double State
        {
            get => _state;
            set => _state = value;
        }

        private int _index;
        public int Index
        {
            get => _index;
            set => _index = value;
        }

        /// <summary>
        /// CurrentDjs is a public field rather than a property, so a WPF binding cannot target it
        /// and writing it never raises PropertyChanged; it starts at 0.
        /// </summary>
        public int CurrentDjs;

        /// <summary>
        /// 下载状态对应的名称属性
        /// </summary>
        private string _jb;
        public string Caption
        {
            get => _jb;
            set => _jb = value;
        }

        /// <summary>
        /// 下载状态对应的进度条图片属性
        /// </summary>
        private string _image;
        public string Image
        {
            get => _image;
            set => _image = value;
        }

        #region mvvm工具类
        /// <summary>
        ///属性变化通知
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        ///通知方法
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            // The null-conditional Invoke skips the call when nothing is subscribed;
            // CallerMemberName fills propertyName with the calling member's name, so a call from
            // inside the State setter would pass "State".
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// One entry in the download list: file identity and location, progress figures kept partly as
    /// text and partly as a double, two end and delete flags, and one Visibility per row button.
    /// </summary>
    public class DownInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// icon属性
        /// </summary>
        private System.Windows.Media.Imaging.BitmapSource _icon;
        public System.Windows.Media.Imaging.BitmapSource Icon
        {
            get => _icon;
            set => _icon = value;
        }

        /// <summary>
        /// 文件名属性
        /// </summary>
        private string _process;
        public string Process
        {
            get => _process;
            set => _process = value;
        }

        /// <summary>
        /// 网址属性
        /// </summary>
        private string _uuid;
        public string UUID
        {
            get => _uuid;
            set => _uuid = value;
        }

        /// <summary>
        /// 文件类型属性
        /// </summary>
        private string _type;
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// 按钮属性
        /// </summary>
        private string _btn;
        public string Btn
        {
            get => _btn;
            set => _btn = value;
        }
        /// <summary>
        /// 操作属性
        /// </summary>
        private string _total;
        public string Total
        {
            get => _total;
            set => _total = value;
        }
        /// <summary>
        /// 姓名属性
        /// </summary>
        private string _name;
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// 路径属性
        /// </summary>
        private string _path;
        public string Path
        {
            get => _path;
            set => _path = value;
        }

        /// <summary>
        /// 下载速度属性
        /// </summary>
        private double _speed;
        /// <summary>
        /// Speed is a double while Downed is a string, so code that combines the two has to parse
        /// Downed first.
        /// </summary>
        public double Speed
        {
            get => _speed;
            set => _speed = value;
        }

        /// <summary>
        /// 下载数属性
        /// </summary>
        private string _downed;
        public string Downed
        {
            get => _downed;
            set => _downed = value;
        }

        /// <summary>
        /// ID reads and writes _id, which is declared further down; the order of members in a class
        /// does not affect this.
        /// </summary>
        public string ID
        {
            get => _id;
            set => _id = value;
        }


        private string _broId;
        public string BroId
        {
            get => _broId;
            set => _broId = value;
        }


        private string _id;

        /// <summary>
        /// SavePath is an auto-property with a compiler-made backing field and starts as null.
        /// </summary>
        public string SavePath
        {
            get; set;
        }

        /// <summary>
        /// IsEnd and IsDeleted are set to false explicitly, which is also the bool default, so a
        /// new entry counts as neither finished nor deleted.
        /// </summary>
        public bool IsEnd
        {
            get; set;
        } = false;

        public bool IsDeleted
        {
            get; set;
        } = false;

        /// <summary>
        /// 创建下载开始时间属性
        /// </summary>
        private string _begTime;
        public string BegTime
        {
            get => _begTime;
            set => _begTime = value;
        }
        #region mvvm工具类
        /// <summary>
        ///属性变化通知
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        ///通知方法
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            // Same notification helper as in DownloadStateModel; because it is protected virtual,
            // a subclass can override it to do extra work around raising the event.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// 文件列表执行属性【执行】
        /// </summary>
        private Visibility _openBtnVis;
        /// <summary>
        /// The four row button visibilities are independent of each other; a caller moving a row
        /// between paused and running must set each one, since a new entry shows all four.
        /// </summary>
        public Visibility OpenBtnVis
        {
            get => _openBtnVis;
            set => _openBtnVis = value;
        }

        /// <summary>
        /// 文件列表执行属性【继续】
        /// </summary>
        private Visibility _continueBtnVis;
        public Visibility ContinueBtnVis
        {
            get => _continueBtnVis;
            set => _continueBtnVis = value;
        }

        /// <summary>
        /// 文件列表执行属性【暂停】
        /// </summary>
        private Visibility _pauseBtnVis;
        public Visibility PauseBtnVis 
        {
            get => _pauseBtnVis; 
            set => _pauseBtnVis = value; 
        }

        /// <summary>
        /// 文件列表执行属性【重新下载】
        /// </summary>
        private Visibility _reStartBtnVis;
        public Visibility ReStartBtnVis
        {
            get => _reStartBtnVis;
            set => _reStartBtnVis = value;
        }

        /// <summary>
        /// 命令参数属性
        /// </summary>
        private string _downCommand;
        public string DownCommand
        {
            get => _downCommand;
            set => _downCommand = value;
        }
    }
}
