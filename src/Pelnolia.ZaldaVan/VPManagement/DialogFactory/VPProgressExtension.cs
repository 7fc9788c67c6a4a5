/*
 * Tracks progress as ProgressValue out of ProgressCount and shows it as percentage text.
 * ProgressChanged is raised for listeners, throttled by a notification interval so long runs do
 * not raise one event per step.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;


namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
  [ComVisible(false)]
  public class VPProgressExtension : IVPProgressExtension
  {
    public event EventHandler ProgressChanged;
    protected virtual void OnOnProgressChanged()
    {
      EventHandler temp = this.ProgressChanged;
      if (temp != null)
      {
        temp(this, EventArgs.Empty);
      }
    }
    private Boolean _active = false;
    /// <summary>
    /// Turning it off resets the value to 0 and the count to 1. Each assignment, on or off, raises
    /// ProgressChanged.
    /// </summary>
    public Boolean Active
    {
      get
      {
        return _active;
      }
      set
      {
        this._active = value;
        if (!this._active)
        {
          this.ProgressValue = 0;
          this.ProgressCount = 1;
        }
        OnOnProgressChanged();
      }
    }

    public Int32 ProgressCount { get; set; }
    public Int32 ProgressValue { get; set; }
    public IVPItemDataObject ProgressInfo { get; set; }
    /// <summary>
    /// The count is first raised to at least the value, which caps the result at 100. For example,
    /// value 30 and count 120 give 3000 / 120 = "25 %". While inactive the text is empty.
    /// </summary>
    public String ProgressText
    {
      get
      {
        if (this.ProgressCount < this.ProgressValue)
        {
          this.ProgressCount = this.ProgressValue;
        }
        var result = ((this.ProgressValue * 100) / Math.Max(this.ProgressCount, 1));
        if (!this.Active)
        {
          return string.Empty;
        }
        return String.Format("{0:D} %", result);
      }
    }
    public Int32 IntervalOfProgressValueNotification { get; set; }
    public String Context { get; set; }

    public void IncrementProgressValue()
    {
      if (!this.Active)
      {
        return;
      }
      this.ProgressValue += 1;
      // With count 1000 and interval 10, events fire at 10, 20 and so on, and on every step from
      // 995 onward.
      if (this.ProgressValue >= this.ProgressCount - 5 || this.ProgressValue % Math.Max(this.IntervalOfProgressValueNotification, 1) == 0)
      {
        OnOnProgressChanged();
      }
    }

    /// <summary>
    /// Sets the interval to 1% of countOfData, at least 1. For example, 250 gives 2 and 50 gives 1.
    /// </summary>
    public void SetIntervalOfNotification(Int32 countOfData)
    {
      var intervall = (countOfData / 100);
      if (intervall <= 0)
      {
        intervall = 1;
      }
      this.IntervalOfProgressValueNotification = intervall;
    }


    void IVPProgressExtension.OnOnProgressChanged()
    {
      OnOnProgressChanged();

    }
  }
}
