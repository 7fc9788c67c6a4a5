using System.Windows;
using System.Windows.Media;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
  /// <summary>
  /// Bindable status text with its colours and font weight. Every setter raises a change
  /// notification, so bound WPF views update on each assignment.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPProjectStatusMessage : VPObject
  {
    #region member variables
    private string _message;
    private Brush _textForeground;
    private FontWeight _textWeight;
    private Brush _foreground;
    private Brush _background;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>The message.</value>
    public string Message
    {
      get { return _message; }
      set
      {
        _message = value;
        // Notification is raised even when the same message is set again, so rebinding views
        // refresh regardless.
        this.RaisePropertyChanged(p => p.Message);
      }
    }

    /// <summary>
    /// Gets or sets the text foreground.
    /// </summary>
    /// <value>The text foreground.</value>
    public Brush TextForeground
    {
      get { return _textForeground; }
      set
      {
        _textForeground = value;
        this.RaisePropertyChanged(p => p.TextForeground);
      }
    }

    /// <summary>
    /// Gets or sets the weight of the text.
    /// </summary>
    /// <value>The weight of the text.</value>
    public FontWeight TextWeight
    {
      get { return _textWeight; }
      set
      {
        _textWeight = value;
        // TextWeight is a struct, so an unset message holds FontWeight's default value rather than
        // null. The brush properties stay null until assigned.
        this.RaisePropertyChanged(p => p.TextWeight);
      }
    }

    /// <summary>
    /// Gets or sets the foreground.
    /// </summary>
    /// <value>The foreground.</value>
    public Brush Foreground
    {
      get { return _foreground; }
      set
      {
        _foreground = value;
        this.RaisePropertyChanged(p => p.Foreground);
      }
    }

    /// <summary>
    /// Gets or sets the background.
    /// </summary>
    /// <value>The background.</value>
    public Brush Background
    {
      get { return _background; }
      set
      {
        _background = value;
        this.RaisePropertyChanged(p => p.Background);
      }
    }
    #endregion
  }
}
