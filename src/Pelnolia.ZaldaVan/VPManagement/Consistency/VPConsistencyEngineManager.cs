/*
 * Keeps consistency engines in a weak list, where they can be registered, unregistered, looked up
 * by Id, and started or stopped as a group. Every public method calls PurgeList in a finally
 * block, so each call also prunes the list. A static Instance is provided, but the constructor is
 * public, so other managers with their own lists can exist.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyEngineManager : IVPConsistencyManager
    {
        #region Properties (2) 

        internal IVPConsistencyEngineList Engines
        {
            get;
            private set;
        }

        public IVPConsistencyEngine this[Guid id]
        {
            // Returns the first engine whose Id equals the given one, or null when none matches.
            get { return Engines.FirstOrDefault(eng => Equals(eng.Id, id)); }
        }

        #endregion Properties 

        public static VPConsistencyEngineManager Instance = new VPConsistencyEngineManager();

        #region Constructors (1) 

        public VPConsistencyEngineManager()
        {
            Engines = new VPConsistencyEngineList();
        }

        #endregion Constructors 

        #region Methods (4) 

        public bool Register(IVPConsistencyEngine engine)
        {
            
            try
            {
                // An engine already in the list is not added twice, and Register then returns
                // false.
                if (!Engines.Contains(engine))
                {
                    Engines.Add(engine);
                    return true;
                }
            }
            finally
            {
                Engines.PurgeList();
            }
            return false;
        }

        public bool Unregister(IVPConsistencyEngine engine)
        {
            try
            {
                // Returns the list's Remove result, so unregistering an unknown engine yields
                // false.
                return Engines.Remove(engine);
            }
            finally
            {
                Engines.PurgeList();
            }
        }

        public void StartEngines()
        {
            try
            {
                // Only engines not already running are started, so calling StartEngines twice does
                // not restart running engines.
                foreach (var engine in Engines.Where(eng => !eng.IsRunning))
                {
                    engine.StartEngine();
                }
            }
            finally
            {
                Engines.PurgeList();
            }
        }

        public void StopEngines()
        {
            try
            {
                // Stops every engine, including ones never started. For engines derived from
                // VPConsistencyEngineBase this is harmless, because StopEngine tolerates a missing
                // token source.
                foreach (var engine in Engines)
                {
                    engine.StopEngine();
                }
            }
            finally
            {
                Engines.PurgeList();
            }
        }
        
        #endregion Methods 
    }
}
