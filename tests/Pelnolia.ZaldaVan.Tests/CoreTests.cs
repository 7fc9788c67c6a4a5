/*
 * xUnit tests of the dynamic event manager, the task methods of multithreaded objects, the message
 * of ZaldaVanException, the progress extension, the cache holder and cache grouping. The tests
 * that touch static registries or the process-wide cache holder share one collection that xUnit
 * runs without parallelization, so registrations from one test cannot show up while another runs.
 * Fresh Guids are used as keys, and caches are unregistered in finally blocks, so state left
 * behind does not affect later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Caching;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    /// <summary>Tests that change process-wide state (VPCacheHolder, VPBindingManager) run alone.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ProcessStateCollection
    {
        /// <summary>
        /// Both the CollectionDefinition and the Collection attribute refer to this constant, so
        /// the two always name the same collection.
        /// </summary>
        public const string Name = "Process-wide state";
    }

    [Collection(ProcessStateCollection.Name)]
    public class CoreTests
    {
        /// <summary>
        /// A minimal handler owner, used as the scope for registering handlers.
        /// </summary>
        private sealed class Owner : IVPGlobalEventCacheOwner
        {
            public bool IsProjectChildren => false;
        }

        /// <summary>
        /// Has no members of its own; the task methods called on it come through the interface, not
        /// through the class.
        /// </summary>
        private sealed class Worker : IVPMultiThreaded
        {
        }

        [Fact]
        public void EventManager_InvokesTheOwnersHandlersOrByKeyThoseOfEveryOwner()
        {
            // A new key per test keeps these handlers apart from any others registered in the
            // static manager.
            var key = Guid.NewGuid();
            var calls = new List<string>();
            // Held in a variable so that the same delegate instance can be unregistered later.
            Action<string> a = s => calls.Add("a" + s);
            var first = new Owner();
            var second = new Owner();
            VPDynamicEventManager.RegisterHandler(first, key, a);
            VPDynamicEventManager.RegisterHandler<string>(first, key, s => calls.Add("b" + s));
            VPDynamicEventManager.RegisterHandler<string>(second, key, s => calls.Add("c" + s));

            // The owner-scoped call reaches only the first owner's handlers (a1, b1); the key-only
            // call reaches all three (a2, b2, c2).
            VPDynamicEventManager.InvokeHandler(first, key, "1");
            VPDynamicEventManager.InvokeHandler(key, "2");
            // The calls are sorted before comparing, because the test does not check the order of
            // invocation.
            Assert.Equal(new[] { "a1", "a2", "b1", "b2", "c2" }, calls.OrderBy(c => c));

            calls.Clear();
            VPDynamicEventManager.UnregisterHandler(first, key, a);
            VPDynamicEventManager.UnregisterAll(second);
            // Only b is left: a was unregistered from the first owner, and everything of the
            // second owner was removed.
            VPDynamicEventManager.InvokeHandler(key, "3");
            Assert.Equal(new[] { "b3" }, calls);
        }

        [Fact]
        public void EventManager_ReturnsHandlerResult_DefaultWhenMissingOrThrowing()
        {
            var owner = new Owner();
            var key = Guid.NewGuid();
            VPDynamicEventManager.RegisterHandler<int, int>(owner, key, x => x * 2);
            VPDynamicEventManager.RegisterHandler<int>(owner, "throws", () => throw new InvalidOperationException());

            // 21 is doubled by the handler to 42; a throwing handler gives default(int), and so
            // does an owner with no handler for the key.
            Assert.Equal(42, VPDynamicEventManager.InvokeHandler<int>(owner, key, 21));
            Assert.Equal(0, VPDynamicEventManager.InvokeHandler<int>(owner, "throws"));
            Assert.Equal(0, VPDynamicEventManager.InvokeHandler<int>(new Owner(), key, 21));
        }

        [Fact]
        public async Task ThreadProvider_StartedTaskReturnsResult_DefaultWhenTheFunctionThrows_FaultsWhenTheActionThrows()
        {
            var worker = new Worker();

            // 21 * 2 = 42. When the function throws, the awaited result is 0, whereas an action
            // that throws faults the task.
            Assert.Equal(42, await worker.StartTask<int, int>(x => x * 2, 21));
            Assert.Equal(0, await worker.StartLongRunTask<int, int>(x => throw new InvalidOperationException(), 1));
            await Assert.ThrowsAsync<InvalidOperationException>(() => worker.StartTask(new ThreadStart(() => throw new InvalidOperationException())));
        }

        [Fact]
        public void Exception_ReadAsAnException_GivesTheInnerOrTheSetMessage()
        {
            // Created with an inner exception, the Message shows the inner one's text.
            Exception inner = new ZaldaVanException(this, "::Test", new InvalidOperationException("inner"));
            // Created with a numeric id; the text is then set through the output entry interface.
            var output = new ZaldaVanException(this, "::Test", 1u);
            ((IVPOutputEntry)output).Message = "set";

            Assert.Equal("inner", inner.Message);
            Assert.Equal("set", ((Exception)output).Message);
        }

        [Fact]
        public void ProgressExtension_NotifiesEveryHundredthOfTheCountAndTheLastSteps()
        {
            // With a count of 1000, the test expects a notification every 10 steps.
            var progress = new VPProgressExtension { ProgressCount = 1000 };
            progress.SetIntervalOfNotification(1000);
            var notifications = 0;
            progress.ProgressChanged += (s, e) => notifications++;

            progress.IncrementProgressValue(); // inactive: no step
            Assert.Equal(string.Empty, progress.ProgressText);

            // Activation counts as one notification in the total asserted below.
            progress.Active = true;
            for (var i = 0; i < 500; i++)
                progress.IncrementProgressValue();
            Assert.Equal("50 %", progress.ProgressText);
            for (var i = 0; i < 500; i++)
                progress.IncrementProgressValue();

            // activation + steps 10, 20, ..., 1000 + steps 995..999
            Assert.Equal(1 + 100 + 5, notifications);
            Assert.Equal("100 %", progress.ProgressText);
        }

        [Fact]
        public void CacheHolder_FindsRegisteredCache_FetchGivesTypedValueOrDefault()
        {
            var source = new object();
            // The object initializer stores 7 under "count"; the source object is what
            // Exists(source) looks for.
            var cache = new VPCacheBase(Guid.NewGuid(), source) { ["count"] = 7 };
            VPCacheHolder.Register(cache);
            try
            {
                Assert.Same(cache, VPCacheHolder.Instance[cache.Id]);
                Assert.True(VPCacheHolder.Instance.Exists(source));
                Assert.Equal(7, cache.Fetch<int>("count"));
                // Fetch returns null when the stored value is not of the requested type, and 0 for
                // an int key that is absent.
                Assert.Null(cache.Fetch<string>("count"));
                Assert.Equal(0, cache.Fetch<int>("missing"));

                VPCacheHolder.Instance.Remove(VPCacheHolder.EventCacheId); // the event cache can't be removed
                Assert.NotNull(VPCacheHolder.EventCache);
            }
            finally
            {
                // Unregistering in finally keeps the process-wide holder clean even if an
                // assertion fails.
                VPCacheHolder.Unregister(cache);
            }
            Assert.False(VPCacheHolder.Instance.Exists(cache.Id));
        }

        [Fact]
        public void CacheBase_FetchGroup_CollectsTheKeyFromEverySubCache()
        {
            var a = new VPCacheBase { ["x"] = 1 };
            var b = new VPCacheBase { ["x"] = 2 };
            var c = new VPCacheBase { ["y"] = 3 };
            // The group stores each sub cache under its own Id.
            var group = new VPCacheBase { [a.Id] = a, [b.Id] = b, [c.Id] = c };

            // c has no "x", so only 1 and 2 are collected; they are sorted because their order is
            // not checked.
            Assert.Equal(new[] { 1, 2 }, group.FetchGroup<int>("x").OrderBy(v => v));
        }
    }
}
