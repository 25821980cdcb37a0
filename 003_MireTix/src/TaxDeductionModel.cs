/*
 * A bindable model for one tax deduction: four backing fields are exposed through properties whose
 * setters raise PropertyChanged with the property's own name, so WPF bindings refresh. DM and MC
 * are aliases that route through the DeductionCode and DeductionName setters, so setting them also
 * raises the event, under the underlying name. PYDM is an auto-property and raises nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MireTix
{
  public class TaxDeductionModel : INotifyPropertyChanged
  {
    private string deductionName;
    private string deductionCode;
    private string itemCode;
    private bool isSelected;

    public string DeductionName
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.deductionName;
      }
      // Raises the event on every assignment, even when the new value equals the old one.
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.deductionName = value;
        this.OnPropertyChanged("DeductionName");
      }
    }

    public string DeductionCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.deductionCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.deductionCode = value;
        this.OnPropertyChanged("DeductionCode");
      }
    }

    public string ItemCode
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.itemCode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.itemCode = value;
        this.OnPropertyChanged("ItemCode");
      }
    }

    public bool IsSelected
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        return this.isSelected;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.isSelected = value;
        this.OnPropertyChanged("IsSelected");
      }
    }

    /// <summary>
    /// 代码 (the deduction code)
    /// </summary>
    public string DM
    {
      get { return DeductionCode; }
      // Goes through the DeductionCode setter, so the event carries the name DeductionCode and
      // never DM.
      set { DeductionCode = value; }
    }

    /// <summary>
    /// 名称 (the deduction name)
    /// </summary>
    public string MC
    {
      get { return DeductionName; }
      // Goes through the DeductionName setter, so the event carries the name DeductionName and
      // never MC.
      set { DeductionName = value; }
    }

    /// <summary>
    /// 拼音代码, searched beside code and name
    /// </summary>
    public string PYDM { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TaxDeductionModel()
    {
    }

    private void OnPropertyChanged(string propertyName)
    {
      // Copies the delegate to a local first, so a handler removed on another thread between the
      // null check and the call cannot leave a null delegate to invoke.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (handler != null)
        handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
