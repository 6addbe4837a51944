using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using Xunit;

namespace GarnoVel.Tests.Core
{
    public class CoreViewModelTests
    {
        class Vm : CoreViewModel
        {
            /// <summary>
            /// This overload takes the property name before the value; reading back checks that the
            /// value, not the name, was stored.
            /// </summary>
            public string Email { get => GetProperty<string>(); set => SetProperty(nameof(Email), value); }
            /// <summary>
            /// The callback gets the old and new values, and runs only when the value really
            /// changes.
            /// </summary>
            public int Count { get => GetProp<int>(); set => SetProp(value, (o, n) => Changes.Add($"{o}->{n}")); }
            public List<string> Changes { get; } = new List<string>();
            public Xamarin.Forms.Command Save => GetCommand(() => Changes.Add("save"));
            public Xamarin.Forms.Command Other => GetCommand(() => Changes.Add("other"));
            public Xamarin.Forms.Command Pay;
            /// <summary>
            /// Every call from SetPay uses one command key, so only the first call creates the
            /// command.
            /// </summary>
            public void SetPay(string way) => Pay = GetCommand(() => Changes.Add(way));
        }

        [Fact]
        public void PropertyBagNotifiesOnlyOnChange_NameFirstStringSetterKeepsItsArguments()
        {
            var vm = new Vm();
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            vm.Email = "a@b.example";
            // Setting the same value again raises no PropertyChanged.
            vm.Email = "a@b.example";
            vm.Count = 2;
            vm.Count = 2;

            Assert.Equal("a@b.example", vm.Email);
            Assert.Equal(new[] { "Email", "Count" }, raised);
            // Count starts at int's default 0, so the first change is reported as 0->2.
            Assert.Equal(new[] { "0->2" }, vm.Changes);
        }

        [Fact]
        public void CommandIsCachedPerKeyAndRunsTheLatestActionOfItsKey()
        {
            var vm = new Vm();
            Assert.Same(vm.Save, vm.Save);
            Assert.NotSame(vm.Save, vm.Other);

            vm.SetPay("hpg");
            var first = vm.Pay;
            vm.SetPay("default");
            // The cached command is returned, but it runs the latest action of its key: "default",
            // not "hpg".
            Assert.Same(first, vm.Pay);
            vm.Pay.Execute(null);
            vm.Other.Execute(null);
            Assert.Equal(new[] { "default", "other" }, vm.Changes);
        }

        [Fact]
        public async Task EnsureSingleSkipsASecondRunWhileTheFirstIsRunning()
        {
            var vm = new Vm();
            var gate = new TaskCompletionSource<bool>();
            var runs = 0;
            var first = vm.EnsureSingle(async () => { runs++; await gate.Task; });
            // This call comes while the first run awaits the gate, so it is skipped and completes
            // at once.
            await vm.EnsureSingle(async () => { runs++; await Task.CompletedTask; });
            gate.SetResult(true);
            await first;
            // Once the first run has finished, a new run is allowed; only two runs happen in
            // total.
            await vm.EnsureSingle(async () => { runs++; await Task.CompletedTask; });

            Assert.Equal(2, runs);
        }
    }
}
