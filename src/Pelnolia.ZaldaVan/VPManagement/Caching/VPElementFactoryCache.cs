using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    /// <summary>
    /// Pairs a creator with the last classification hash it succeeded for; a new item starts at 0.
    /// </summary>
    [ComVisible(false)]
    public class VPElementFactoryCacheItem
    {
        public VPElementFactoryCreator Creator
        {
            get; 
            set;
        }

        public int ClassificationHash
        {
            get; 
            set;
        }
        public VPElementFactoryCacheItem(VPElementFactoryCreator creator)
        {
            Creator = creator;
        }
    }

    [ComVisible(false)]
    public class VPElementFactoryCache : List<VPElementFactoryCacheItem>
    {
        /// <summary>
        /// Returns the hash of the classification of the element.
        /// </summary>
        /// <param name="dataObject">Element Data Object</param>
        /// <returns>int value of classification of the element</returns>
        private static int GetClassificationByData(IVPItemDataObject dataObject)
        {
            int hash = 0;

            if (null != dataObject)
            {
                // Values 1, 2, 3 and 4 give the key "1_2_3_4". Different classifications can share
                // a hash.
                var changeStructure = string.Format("{0}_{1}_{2}_{3}", dataObject.ItemBaseType.Value, dataObject.ItemType.Value, dataObject.ItemCategory.Value, dataObject.ItemGroup.Value);

                hash = changeStructure.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Create Element with using factory
        /// </summary>
        /// <param name="owner">Element owner</param>
        /// <param name="dataObject">Element data object containing which element to create</param>
        /// <param name="ownerProject">Project class in which the element belongs</param>
        /// <returns>Element depending on the type of element</returns>
        public VPElement CreateElementFromFactory(IVPItemOwner owner, IVPItemDataObject dataObject, IVPProject ownerProject)
        {
            if (null == dataObject)
            {
                return null;
            }

            VPElement retVal = null;

            var hash = GetClassificationByData(dataObject);

            // Only the first creator holding this hash is tried here.
            var factory = Find(creator => creator.ClassificationHash == hash);

            if (null != factory)
            {
                retVal = factory.Creator.Create(owner, dataObject, ownerProject);
            }

            if (null == retVal)
            {
                // The fallback walks the whole chain in order, including any creator already tried
                // above. The first success takes over this hash and drops the one it held, so each
                // creator remembers only one classification.
                foreach (var factoryCreator in this)
                {
                    retVal = factoryCreator.Creator.Create(owner, dataObject, ownerProject);

                    if (null != retVal)
                    {
                        factoryCreator.ClassificationHash = hash;
                        break;
                    }
                }
            }


            return retVal;
        }

        /// <summary>
        /// Insert new Creator at the beginning of the chain.
        /// </summary>
        /// <param name="creator">Creator to add to the chain</param>
        /// <returns>true if new creator got added</returns>
        public bool Insert(VPElementFactoryCacheItem creator)
        {
            if (null == creator)
            {
                return false;
            }

            try
            {
                // Duplicates are found by Equals on the creator. Any exception is swallowed and
                // reported as false.
                if (Exists(creator.Creator))
                {
                    return false;
                }

                // Index 0 makes the newest creator the first one tried in the fallback walk.
                Insert(0, creator);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Determine wether the creator is already in the list.
        /// </summary>
        /// <param name="key">creator instance</param>
        /// <returns>true if key found</returns>
        public bool Exists(VPElementFactoryCreator key)
        {
            // A null key never counts as present.
            return null != key && this.Any(creator => Equals(creator.Creator, key));
        }
    }
}
