/*
 * Represents an element that carries a parameter configuration. A nested creator, registered with
 * the element factory, builds it when the item data matches either of two rules. The configuration
 * itself is not created here: it starts null and must be assigned through the
 * ParameterConfiguration property. After that, Exchange saves it only when it reports parameters.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPElements {

  using Pelnolia.ZaldaVan.VPObjects.VPData;
  using Pelnolia.ZaldaVan.VPObjects.VPFactories;
  using Pelnolia.ZaldaVan.VPObjects.VPModuls;
  using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

  /// <summary>
  /// Dieses PELNOLIAObjekt beschreibt ein Element mit Parameter-Konfiguration
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPElementParameter : VPElement,
    IElemParameter,
    IVPExchangeable {
    #region Creator

    /// <summary>
    /// Erstellt /registriert einen VPElementParameterCreator
    /// </summary>
    public static bool RegisterCreator() {
      // Returns the element factory's result for registering the nested creator.
      return VPElementFactory.Instance.RegisterCreator(new VPElementParameterCreator());
    }

    /// <summary>
    /// Erstellt ein VPElementParameter
    /// </summary>
    /// <remarks>Registrieren im VPElementFactory</remarks>
    private class VPElementParameterCreator : VPElementFactoryCreator {
      #region Methods

      /// <summary>
      /// Either rule is enough: category configuration with base type parameterElement, or item
      /// type parameterElement in group PARAMETER; null data or data matching neither rule yields
      /// null.
      /// </summary>
      public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject) {
        if (data == null)
          return null;

        if ((data.ItemClass.Value == "element")
          && (data.ItemCategory.Value == "configuration")
          && (data.ItemBaseType.Value == "parameterElement"))
          return new VPElementParameter(ownerDevice, data, ownerProject);
        if ((data.ItemClass.Value == "element")
          && (data.ItemType.Value == "parameterElement")
          && (data.ItemGroup.Value == "PARAMETER"))
          return new VPElementParameter(ownerDevice, data, ownerProject);
        return null;
      }

      #endregion Methods
    }

    #endregion Creator

    #region Properties

    /// <summary>
    /// Liefert die Parameterkonfiguration
    /// </summary>
    public virtual IElemParameterConfiguration ParameterConfiguration {
      get {
        // Plain pass-through to the field; nothing here validates, creates or disposes the
        // configuration.
        return this._parameterConfiguration;
      }
      set {
        this._parameterConfiguration = value;
      }
    }

    #endregion Properties

    #region Fields

    private IElemParameterConfiguration _parameterConfiguration;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Erstellt die Instanz der VPElementParameter-Klasse
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="data"></param>
    /// <param name="ownerProject"></param>
    protected VPElementParameter(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      : base(owner, data, ownerProject) {
      // A null ItemData ends construction early, after the base constructor has already run.
      if (this.ItemData == null)
        return;

      var type = this.ItemData.Data.GetValue("type");
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Exchange
    /// </summary>
    public bool Exchange() {

      // Saves only when a configuration exists and has parameters, and returns true whether or not
      // anything was saved.
      if (this.ParameterConfiguration != null && this.ParameterConfiguration.HasParameters) {
        this.ParameterConfiguration.Save();
      }


      return true;
    }

    #endregion Methods
  }
}
