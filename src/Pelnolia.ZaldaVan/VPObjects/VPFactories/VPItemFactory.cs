/*
 * Turns a data item into a VPItem. Items of class "component" or "element" go to the shared
 * instances of those factories. Any other class goes through this factory's own creators, newest
 * registration first. The constructor registers two creators, so the project solution creator is
 * asked before the base creator, and any creator registered later comes before both. Each non-null
 * item advances the global progress counter once before dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using static Pelnolia.ZaldaVan.VPObjects.VPProjectManagement.VPProjectSolution;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    /// <summary>
    /// Diese Klasse managed welche Komponenten Creator genomnen werden.
    /// </summary>
    [ComVisible(false)]
    public class VPItemFactory
    {

        /// <exclude/>
        private readonly List<VPItemFactoryCreator> _creators;
        /// <exclude/>
        public static VPItemFactory Instance = new VPItemFactory();

        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemFactory"/> class.
        /// </summary>
        public VPItemFactory()
        {
            this._creators = new List<VPItemFactoryCreator>();
            // Registered first, so after the next line it sits last in the list and is asked only
            // when the solution creator returns null.
            RegisterCreator(new VPItemFactoryCreator());
            RegisterCreator(new VPProjectSolutionCreator());
        }

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <param name="creator">The creator.</param>
        public bool RegisterCreator(VPItemFactoryCreator creator)
        {
            // A duplicate registration returns false and leaves the list unchanged.
            if (this._creators.Contains(creator))
                return false;
            this._creators.Insert(0, creator);
            return true;
        }

        /// <summary>
        /// Erzeugt einen Objektknoten.
        /// </summary>
        /// <param name="owner">owner.</param>
        /// <param name="data">data.</param>
        /// <param name="ownerProject">ownerProject.</param>
        /// <returns>IVPItem element</returns>
        public virtual VPItem CreateItem(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            if (data != null)
            {
                // Counted even when no creator then produces an item.
                VPManagement.VPBindingManager.Instance.GlobalProgressExtensionInstance.IncrementProgressValue();
                // "component" and "element" return straight from the other factories, which fall
                // back to default objects rather than null; every other class drops through to the
                // creator loop.
                switch (data.ItemClass.Value)
                {
                    case "component":
                        return VPComponentFactory.Instance.CreateComponent(owner, data, ownerProject);
                    case "element":
                        return VPElementFactory.Instance.CreateElement(owner, data, ownerProject);
                }
                foreach (VPItemFactoryCreator creator in this._creators)
                {
                    VPItem result = creator.Create(owner, data, ownerProject);
                    if (result != null)
                        return result;
                }
            }
            // Reached for null data or when every creator returns null, so callers must handle a
            // null result.
            VPManagement.Logging.VPLoggingFunctions.Error(Instance, "Factory Error --> return null.");
            return null;
        }

    }
}
