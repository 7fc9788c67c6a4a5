/*
 * Builds a VPElement for a data item by asking registered creators in turn, and falls back to a
 * default element when none of them answers. All creators sit in one list, newest first. When the
 * item has a group, creators whose CreatorGroup matches it, ignoring case, are tried first; after
 * that every creator is tried in list order. The shared static Instance holds the registry, so a
 * creator only takes part in CreateElement calls made after it was registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    /// <summary>
    /// Die Factorie für <see cref="VPElement"/>s
    /// </summary>
    [ComVisible(false)]
    public class VPElementFactory
    {
        #region vars

        /// <exclude/>
        private readonly List<VPElementFactoryCreator> _creators;
        /// <exclude/>
        public static VPElementFactory Instance = new VPElementFactory();

        #endregion

        #region properties

        internal IEnumerable<VPElementFactoryCreator> GroupCreators
        {
            // Filtered lazily on each read, so creators registered later are included without any
            // refresh.
            get { return this._creators.Where(c => !string.IsNullOrEmpty(c.CreatorGroup)); }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VPElementFactory"/> class.
        /// </summary>
        public VPElementFactory()
        {
            this._creators = new List<VPElementFactoryCreator>();
        }

        #endregion

        #region functions

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <returns>True wenn register succesful</returns>
        public bool RegisterCreator(VPElementFactoryCreator creator)
        {
            // A creator that is already in the list is refused with false, and the existing order
            // stays as it is.
            if (this._creators.Contains(creator))
                return false;
            // Inserting at the front means the latest registration is asked first; registering A
            // and then B gives the order B, A.
            this._creators.Insert(0, creator);
            return true;
        }

        /// <summary>
        /// Erstellt ein Verdrahtungselement.
        /// </summary>
        /// <param name="owner">owner.</param>
        /// <param name="data">data.</param>
        /// <param name="ownerProject">ownerProject.</param>
        /// <returns>IVPElement element</returns>
        internal virtual VPElement CreateElement(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            // data must not be null, because ItemGroup is read without a check.
            string dataGroup = data.ItemGroup.Value;
            if (!string.IsNullOrEmpty(dataGroup) && GroupCreators.Any())
            {
                // Both sides are upper-cased, so a group "abc" matches a CreatorGroup "ABC".
                List<VPElementFactoryCreator> matchedCreators = GroupCreators.Where(c => c.CreatorGroup.ToUpper() == dataGroup.ToUpper()).ToList();
                if (matchedCreators.Any())
                {
                    // Select is lazy, so FirstOrDefault stops at the first creator that returns an
                    // element, and later group creators are not called.
                    VPElement result = matchedCreators.Select(creator => creator.Create(owner, data, ownerProject)).Where(element => element != null).FirstOrDefault();
                    if (result != null)
                        return result;
                }
            }

            VPElement createElement(VPElementFactoryCreator creator) => creator.Create(owner, data, ownerProject);
            // Group creators that returned null above are asked again here, because this loop
            // covers the whole list.
            foreach (VPElement result in this._creators.Select(createElement).Where(result => result != null))
            {
                return result;
            }

            // Reached only when every creator returns null, so this method never returns null.
            return new VPElementFactoryCreator.VPDefaultElement(owner, data, ownerProject);
        }

        #endregion

    }
}
