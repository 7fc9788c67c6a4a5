using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    /// <summary>
    /// Diese Klasse managed welche Komponenten Creator genomnen werden.
    /// </summary>
    [ComVisible(false)]
    public class VPComponentFactory
    {
        /// <summary>
        /// Ordered by priority: index 0 is tried first.
        /// </summary>
        private readonly List<VPComponentFactoryCreator> _creators;
        /// <exclude/>
        public static VPComponentFactory Instance = new VPComponentFactory();

        /// <summary>
        /// Initializes a new instance of the <see cref="VPComponentFactory"/> class.
        /// </summary>
        public VPComponentFactory()
        {
            this._creators = new List<VPComponentFactoryCreator>();
        }

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <returns>True wenn register succesful</returns>
        public bool RegisterCreator(VPComponentFactoryCreator creator)
        {
            // A creator already in the list, compared by Equals, is rejected and false is
            // returned.
            if (this._creators.Contains(creator))
                return false;
            // Inserting at the front lets the most recently registered creator win over earlier
            // ones.
            this._creators.Insert(0, creator);
            return true;
        }

        /// <summary>
        /// Erstellt ein VP Aufbau Komponente.
        /// </summary>
        /// <param name="owner">owner.</param>
        /// <param name="data">data.</param>
        /// <param name="ownerProject">ownerProject.</param>
        /// <returns>IVPComponent element</returns>
        internal virtual VPComponent CreateComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            VPComponent result = null;
            // The first non-null result wins, and later creators are not called.
            foreach (VPComponentFactoryCreator creator in this._creators)
            {
                result = creator.Create(owner, data, ownerProject);
                if (result != null)
                    return result;
            }
            // Never returns null. When no creator builds a component, a default component is
            // returned.
            return new VPComponentFactoryCreator.VPDefaultComponent(owner, data, ownerProject);
        }
    }
}
