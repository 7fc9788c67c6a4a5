/*
 * Tests the consistency engine manager, the cached validator registry and a consistency provider,
 * the configuration XML lookup extensions and the catalog filter creator. Small private classes
 * implement the engine, its context, the member and the provider with empty bodies, and the two
 * validators count their calls. The registry caches one validator per type for the whole process,
 * so the call counters keep values from earlier tests. The class runs in the
 * ProcessStateCollection group so that it does not run in parallel with other tests touching such
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle;
using Pelnolia.ZaldaVan.VPManagement.Consistency;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    [Collection(ProcessStateCollection.Name)]
    public class ManagementTests
    {
        #region Consistency

        private sealed class Member : IVPConsistencyMember
        {
            public string Name => "member";
        }

        private sealed class Context : IVPConsistencyEngineContext
        {
            public IVPConsistencyEngine ConsistencyEngine => null;
        }

        private sealed class Engine : VPConsistencyEngineBase
        {
            /// <summary>
            /// The engine gets a new Guid as its id, which the manager uses as its key.
            /// </summary>
            public Engine() : base(Guid.NewGuid(), new Context(), 1, TimeSpan.Zero) { }
            public override string Name => "engine";
            protected override void OnInitialize() { }
            protected override void OnCheckConsistency(IVPConsistencyMember consistencyMember, CancellationToken token) { }
        }

        /// <summary>
        /// Calls is incremented on every check, and the provider test only compares it with a value
        /// read just before.
        /// </summary>
        public sealed class PassingValidator : IVPConsistencyValidator
        {
            public int Calls;
            public bool CheckConsistency(IVPConsistencyMember consistencyMember) { Calls++; return true; }
        }

        public sealed class FailingValidator : IVPConsistencyValidator
        {
            public int Calls;
            public bool CheckConsistency(IVPConsistencyMember consistencyMember) { Calls++; return false; }
        }

        private sealed class Provider : VPConsistencyProviderBase
        {
            /// <summary>
            /// Failing is registered before Passing, and the provider has to ask both.
            /// </summary>
            public Provider() : base(new Member(), null)
            {
                RegisterConsistencyValidator<FailingValidator>();
                RegisterConsistencyValidator<PassingValidator>();
            }
            public override bool IsCompileRequiredNeeded { get; set; }
            public override bool IsNewCodeTimestampNeeded { get; set; }
            public void DropFailingValidator() => UnregisterConsistencyValidator<FailingValidator>();
            public override IVPConsistencyOutputEntry CreateConsistencyMessage(EVPErrorTypes type, string message, EVPConsistencyMessageType msgType, bool createDefaultAction, VPConsistencyJumpToDataItem consistencyJumpToDataItem = null) => null;
            public override void AddConsistencyMessage(IVPConsistencyOutputEntry subMessage) { }
        }

        [Fact]
        public void EngineManager_RegistersEngineOnce_StopsEvenAnUnstartedEngine()
        {
            var manager = new VPConsistencyEngineManager();
            var engine = new Engine();

            // The first Register returns true; registering the same engine again returns false and
            // leaves it registered once.
            Assert.True(manager.Register(engine));
            Assert.False(manager.Register(engine));
            Assert.Same(engine, manager[engine.Id]);

            // StopEngines must leave an engine that was never started not running, without
            // throwing.
            manager.StopEngines(); // shutdown before StartEngines
            Assert.False(engine.IsRunning);

            // After Unregister, the indexer returns null for the id instead of throwing.
            Assert.True(manager.Unregister(engine));
            Assert.Null(manager[engine.Id]);
        }

        [Fact]
        public void ConsistencyProvider_AsksEveryValidatorAndCombinesTheirResults()
        {
            var registry = VPConsistencyValidatorRegistryCached.Instance;
            // The registry hands back the same instances the provider will call, so their counters
            // show the provider's calls.
            var passing = (PassingValidator)registry.GetConsistencyValidator<PassingValidator>();
            var failing = (FailingValidator)registry.GetConsistencyValidator<FailingValidator>();
            var provider = new Provider();
            // These baselines cancel out calls made by other tests on the shared instances.
            int passingCalls = passing.Calls, failingCalls = failing.Calls;

            // One failing validator makes the combined result false. Each counter still rises by
            // exactly one, so the provider does not stop at the first failure.
            Assert.False(provider.CheckConsistency());
            Assert.Equal(new[] { passingCalls + 1, failingCalls + 1 }, new[] { passing.Calls, failing.Calls });

            provider.DropFailingValidator();
            // With only the passing validator left, the result is true.
            Assert.True(provider.CheckConsistency());
        }

        [Fact]
        public void ValidatorRegistry_CreatesOneValidatorPerType()
        {
            var registry = VPConsistencyValidatorRegistryCached.Instance;

            // Repeated requests for one type return the same instance.
            Assert.Same(registry.GetConsistencyValidator<PassingValidator>(), registry.GetConsistencyValidator<PassingValidator>());
            Assert.IsType<FailingValidator>(registry.GetConsistencyValidator<FailingValidator>());
        }

        #endregion

        #region Configuration

        [Fact]
        public void ConfigurationExtension_FindsNodesAtAnyDepthAndReadsAttributes()
        {
            var root = XElement.Parse("<Framework><Icon small='s.png' /><Group><Icon large='l.png'><Icon /></Icon></Group></Framework>");

            // The three Icon nodes are found in document order, at any depth and even inside
            // another Icon: the top one, the one in Group, then the inner one.
            var icons = root.GetNodesByName("Icon").ToList();

            Assert.Equal(3, icons.Count);
            Assert.Equal("s.png", icons[0].GetAttributByName("small"));
            Assert.Equal("l.png", icons[1].GetAttributByName("large"));
            // A missing attribute gives an empty string, not null.
            Assert.Equal(string.Empty, icons[2].GetAttributByName("large"));
            // An unknown name gives an empty sequence.
            Assert.Empty(root.GetNodesByName("Missing"));
        }

        #endregion

        [Fact]
        public void CatalogItemFilterCreator_WrapsTheGivenOptionsInAContainer()
        {
            var device = new VPCatalogFilterOptionDevice();
            var component = new VPCatalogFilterOptionComponent();

            // A single option is wrapped in a one-element list, an array keeps its order, and a
            // null option gives a null result instead of an empty container.
            Assert.Equal(new IVPCatalogFilterOption[] { device }, VPCatalogItemFilterCreator.CreateFilter(device).CatalogFilterOptions);
            Assert.Equal(new IVPCatalogFilterOption[] { device, component }, VPCatalogItemFilterCreator.CreateFilter(new VPCatalogFilterOptionBase[] { device, component }).CatalogFilterOptions);
            Assert.Null(VPCatalogItemFilterCreator.CreateFilter((VPCatalogFilterOptionBase)null));
        }
    }
}
