using Pelnolia.ZaldaVan.VPObjects;
using System.Collections.Generic;
using System.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
  /// <summary>
  /// Well-crafted identifiers for predefined compiler managers.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class VPCompilerConstants {
    /// <summary>
    /// Identifier for the "System" compiler manager.
    /// </summary>
    public static System.Guid SystemCompilerManagerId = System.Guid.NewGuid();
    /// <summary>
    /// Identifier for the background compiler manager.
    /// </summary>
    public static System.Guid BackgroundCompilerManagerId = System.Guid.NewGuid();
  }
  /// <summary>
  /// Represents the internal container to hold all the <see cref="IVPCompilerManager"/>
  /// instances registered in the system.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPCompilerManagerHolder : VPObject, IVPCompilerManagerHolder {
    /// <summary>
    /// Gets an instance of the <see cref="VPCompilerManagerHolder"/> singleton.
    /// </summary>
    public static VPCompilerManagerHolder Instance = new VPCompilerManagerHolder();
    /// <summary>
    /// Gets internal container for all <see cref="IVPCompilerManager"/> instances
    /// which are registered in the system.
    /// </summary>
    private Dictionary<System.Guid, IVPCompilerManager> CompilerManagers { get;
      // Keyed by the manager Id at registration; changing a manager's Id later leaves it under the
      // old key, so lookups by the new Id no longer find it.
      set; }
    /// <summary>
    /// Gets identifier of the object.
    /// </summary>
    public System.Guid Id { get; set; }
    /// <summary>
    /// Gets an instance of IVPCompilerManager type. 
    /// Return null if the instance is not found. 
    /// </summary>
    /// <param name="id">Identifier of the required IVPCompilerManager instance</param>
    /// <returns>Returns an instance of the registered IVPCompilerManager type or null</returns>
    public IVPCompilerManager this [System.Guid id] {
      get {
        // Unknown ids yield null rather than a KeyNotFoundException; IsRegistered depends on that.
        if (CompilerManagers.ContainsKey(id))
          return CompilerManagers.FirstOrDefault(mgm => mgm.Key.Equals(id)).Value;
        return null;
      }
    }
    /// <summary>
    /// Default C-tor of the VPCompilerManagerHolder class.
    /// </summary>
    private VPCompilerManagerHolder() {
      // The constructor is private, so Instance is the only holder and all registrations share
      // this dictionary.
      CompilerManagers = new Dictionary<System.Guid, IVPCompilerManager>();
    }
    /// <summary>
    /// Registers IVPCompilerManager in the system.
    /// </summary>
    /// <param name="manager">Manager instance to register</param>
    /// <remarks>In case the manager id is empty the container initializes
    /// the manager id.
    /// </remarks>
    /// <returns>Returns the registered IVPCompilerManager id.</returns>
    public System.Guid RegisterCompilerManager(IVPCompilerManager manager) {
      // A null manager throws here. If the Id is already a key, the stored manager is kept and the
      // argument is not added, so a second manager with a taken Id just gets that Id back.
      if (CompilerManagers.ContainsKey(manager.Id)) return manager.Id;
      // Runs after the duplicate check, and Guid.Empty is never stored as a key, so the check
      // above never matches it. The new Id is written back to the caller's manager, so registering
      // the same instance again returns the same Id.
      if (manager.Id == System.Guid.Empty) manager.Id = System.Guid.NewGuid();
      // Cannot hit a duplicate key, since the Id was either checked above or freshly generated.
      CompilerManagers.Add(manager.Id, manager);
      return manager.Id;
    }
    /// <summary>
    /// Unregisters registered IVPCompilerManager instance. 
    /// </summary>
    /// <param name="id">Identifier of the IVPCompilerManager to unregister</param>
    public bool UnRegisterCompilerManager(System.Guid id) {
      // Unknown ids return false and leave the container unchanged.
      if (!CompilerManagers.ContainsKey(id)) return false;
      return CompilerManagers.Remove(id);
    }
    /// <summary>
    /// Checks whether the IVPCompilerManager with the Id is registered. 
    /// </summary>
    /// <param name="id">Identifier of the IVPCompilerManager to check</param>
    /// <returns>Returns true if the IVPCompilerManager with the id is 
    /// registered otherwise false</returns>
    public bool IsRegistered(System.Guid id) {
      // Stored managers are never null, so this is true exactly when the id is a key.
      return this [id] != null;
    }
  }
  /// <summary>
  /// Represents the abstract base class for all compiler managers in the system.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public abstract class VPCompilerBaseManager : VPObject, IVPCompilerManager {
    /// <summary>
    /// Gets or sets the identifier of the compiler manager.
    /// </summary>
    public System.Guid Id { get; set; }
    /// <summary>
    /// Indicates whether the <see cref="VPItem"/> owner is registered in the 
    /// system.
    /// </summary>
    /// <param name="owner">Owner of the <see cref="IVPCompiler"/> instance.</param>
    /// <returns>TRUE is the owner is registered else FALSE.</returns>
    public abstract bool IsRegistered(VPItem owner);
    /// <summary>
    /// Registers the owner of the <see cref="IVPCompiler"/> instance.
    /// </summary>
    /// <param name="owner">Owner of the <see cref="IVPCompiler"/> instance.</param>
    /// <returns>TRUE if the owner is registered else FALSE.</returns>
    public abstract bool Register(VPItem owner);
    /// <summary>
    /// Registers the owner(System.VPWorkspace or BackgroundCompiler.VPProject) 
    /// of the <see cref="IVPCompiler"/> instance.
    /// </summary>
    /// <param name="owner">Owner of the <see cref="IVPCompiler"/> instance.</param>
    /// <param name="libary">The target lib to add</param>
    /// <returns>TRUE if the owner is registered else FALSE.</returns>
    public abstract bool Register(VPItem owner, Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.IVPConfigurationNode libary);
    /// <summary>
    /// Unregisters the <see cref="VPItem"/> owner.
    /// </summary>
    /// <param name="project">System.VPWorkspace or BackgroundCompiler.VPProject to unregister</param>
    /// <returns>TRUE if the registered owner object is unregisterd otherwise - FALSE</returns>
    public abstract bool Unregister(VPItem project);
    /// <summary>
    /// Returns <see cref="IVPCompiler"/> of the requested 
    /// type <see cref="Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.VPBackgroundCompilerConstants"/> for the specified <see cref="VPItem"/> owner.
    /// </summary>
    /// <param name="owner">Owner (<see cref="VPItem"/>) of the compiler 
    /// to be retrieved.</param>
    /// <param name="type">The type <see cref="Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.VPBackgroundCompilerConstants"/></param>
    /// <returns>The <see cref="IVPCompiler"/> instance, otherwise 
    /// NULL for unknown languages.</returns>
    public abstract IVPCompiler GetCompileControllerByType(VPItem owner, int type);
  }
}
