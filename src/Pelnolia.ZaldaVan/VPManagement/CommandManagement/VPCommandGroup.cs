using Pelnolia.ZaldaVan.VPObjects;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPTypes;

namespace Pelnolia.ZaldaVan.VPManagement.CommandManagement
{
  /// <summary>
  /// Represents command group fo the VP composite command.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPCommandGroup : VPCommand {
    /// <summary>
    /// Gets or sets additional tag data for the command.
    /// </summary>
    public object Tag { get; set; }
    /// <summary>
    /// Gets or sets indicator of whether the group by default contains only one 
    /// menu <see cref="VPCommand"/> item that is checked.
    /// </summary>
    public bool IsSingleCheckGroup { get; set; }
    /// <summary>
    /// Indicates the command is an initial group;
    /// </summary>
    public bool IsInitialGroup { get { return Identifier == -1 && CaptionId == -1; } }
    /// <summary>
    /// Gets boolean valued indicator whether the command group has any quick 
    /// main <see cref="VPCommand"/>.
    /// </summary>
    public bool HasMainQuickCommands {
      get {
        // An initial group (Identifier and CaptionId both -1) reports none, so parent enumerations
        // never descend into it.
        if (IsInitialGroup) return false;
        // Only direct children are checked; a nested group whose quick commands sit deeper does
        // not count.
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsMainQuickCommand) return true;
        }
        return false;
      }
    }
    /// <summary>
    /// Gets all the quick main <see cref="VPCommand"/> items of the command 
    /// group.
    /// </summary>
    public IEnumerable<VPCommand> MainQuickCommands {
      get {
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsMainQuickCommand) yield return VPCommand;
          // Separators at this level are yielded whether or not they are marked, so the result
          // keeps the group's visual breaks.
          if (VPCommand is VPCommandSeparator) 
            yield return VPCommand;
          // A nested group that is itself marked is yielded above and then expanded here, so both
          // the group and its children appear.
          if (VPCommand is VPCommandGroup && (VPCommand as VPCommandGroup)
            .HasMainQuickCommands) {
            // This filter drops separators from nested levels unless they are themselves marked;
            // only marked items come back from deeper groups.
            foreach (var c in (VPCommand as VPCommandGroup).MainQuickCommands)
              if (c.IsMainQuickCommand) yield return c;
          }
        }
      }
    }
    /// <summary>
    /// Gets boolean valued indicator whether the command group has any project 
    /// toolbar <see cref="VPCommand"/>.
    /// </summary>
    public bool HasProjectToolbarCommands {
      get {
        if (IsInitialGroup) return false;
        // Same rule as HasMainQuickCommands: initial groups report none and only direct children
        // are checked.
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsProjectToolbarCommand) return true;
        }
        return false;
      }
    }
    /// <summary>
    /// Gets all the project toolbar <see cref="VPCommand"/> items of the command 
    /// group.
    /// </summary>
    public IEnumerable<VPCommand> ProjectToolbarCommands {
      get {
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsProjectToolbarCommand) yield return VPCommand;
          if (VPCommand is VPCommandGroup && (VPCommand as VPCommandGroup)
            .HasProjectToolbarCommands) {
            foreach (var c in (VPCommand as VPCommandGroup).ProjectToolbarCommands)
              if (c.IsProjectToolbarCommand) yield return c;
          }
        }
      }
    }
    /// <summary>
    /// Gets boolean valued indicator whether the command group has any catalog 
    /// toolbar <see cref="VPCommand"/>.
    /// </summary>
    public bool HasCatalogToolbarCommands {
      get {
        if (IsInitialGroup) return false;
        // Same rule as HasMainQuickCommands: initial groups report none and only direct children
        // are checked.
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsCatalogToolbarCommand) return true;
        }
        return false;
      }
    }    
    /// <summary>
    /// Gets all the toolbar catalog <see cref="VPCommand"/> items of the 
    /// command group.
    /// </summary>
    public IEnumerable<VPCommand> CatalogToolbarCommands {
      get {
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsCatalogToolbarCommand) yield return VPCommand;
          if (VPCommand is VPCommandGroup && (VPCommand as VPCommandGroup)
            .HasCatalogToolbarCommands) {
            foreach (var c in (VPCommand as VPCommandGroup).CatalogToolbarCommands)
              if (c.IsCatalogToolbarCommand) yield return c;
          }
        }
      }
    }
    /// <summary>
    /// Gets boolean valued indicator whether the command group has any quick 
    /// (toolbox) <see cref="VPCommand"/>.
    /// </summary>
    public bool HasQuickCommands {
      get {        
        // Unlike the other Has checks, an initial group is not excluded here, so QuickCommands
        // descends into it.
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsQuickCommand) return true;
        }
        return false;
      }
    }
    /// <summary>
    /// Gets all the quick (toolbox) <see cref="VPCommand"/> items of the command 
    /// group.
    /// </summary>
    public IEnumerable<VPCommand> QuickCommands {
      get {
        foreach (var VPCommand in Commands) {
          if (VPCommand.IsQuickCommand) yield return VPCommand;
          if (VPCommand is VPCommandGroup && (VPCommand as VPCommandGroup)
            .HasQuickCommands) {
            foreach (var c in (VPCommand as VPCommandGroup).QuickCommands)
              if (c.IsQuickCommand) yield return c;
          }
        }
      }
    }
    /// <summary>
    /// Gets all the <see cref="VPCommand"/> items of the command
    /// group with valid routed commands assosiated.
    /// </summary>
    public IEnumerable<VPCommand> RoutedCommands {
      get {
        foreach (var VPCommand in Commands) {
          // Only direct children are listed; nested groups are not searched.
          if (VPCommand.ModelCommand != null && VPCommand.ModelCommand != null)
            yield return VPCommand;
        }
      }
    }
    /// <summary>
    /// Default c-tor of the class.
    /// </summary>
    public VPCommandGroup() {
      // New groups are visible and single-check until a caller sets otherwise.
      IsVisible = true;
      IsSingleCheckGroup = true;
    }
  }
}
