namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
	using System.Linq;
	using System.Runtime.InteropServices;

	using Pelnolia.ZaldaVan.VPObjects.VPComponents;
	using Pelnolia.ZaldaVan.VPObjects.VPData;
	using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

    /// <summary>
    /// Abstract base for modules; it adds nothing to VPItem and passes owner, data and project
    /// straight to its constructor.
    /// </summary>
    [ComVisible(false)]
	public abstract class VPModule : VPItem
	{
		/// <summary>
		/// Initializes a new instance of the VPModule class.
		/// </summary>
		/// <param name="owner">The parent the VPModule belongs to.</param>
		/// <param name="data">VPModule data from VarProject.</param>
		protected VPModule(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
			: base(owner, data, ownerProject)
		{
		}

	}
}
