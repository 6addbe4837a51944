using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarnoVel.LoanTracker.Models;
using Xunit;

namespace GarnoVel.Tests
{
    public class AppTests
    {
        // The rules under test read only App's own state, so App is made without its device-bound constructor.
        static GarnoVel.App NewApp() => (GarnoVel.App)RuntimeHelpers.GetUninitializedObject(typeof(GarnoVel.App));

        [Fact]
        public void PendingPaymentsCountAndSumOnlyPendingOnesOfTheLoan()
        {
            var app = NewApp();
            // App was created without running any constructor or initializer, so Payments is still
            // unset here; the count must come out zero rather than throw.
            Assert.Equal(0, app.PendingPaymentCount("A"));
            app.Payments = new List<PaymentHistoryModel>
            {
                new PaymentHistoryModel { LoanNumber = "A", Amount = 50.00m, Status = "Pending" },
                new PaymentHistoryModel { LoanNumber = "A", Amount = 25.50m, Status = "Pending" },
                new PaymentHistoryModel { LoanNumber = "A", Amount = 10m, Status = "Posted" },
                new PaymentHistoryModel { LoanNumber = "B", Amount = 5m, Status = "Pending" },
            };
            Assert.Equal(2, app.PendingPaymentCount("A"));
            // Only A's pending payments add up: 50.00 + 25.50 = 75.50. The posted payment and loan
            // B's pending payment are left out.
            Assert.Equal(75.50m, app.PendingPaymentAmount("A"));
        }

        [Fact]
        public void CurrentLoanIsFirstThenChosenAndKeptAcrossReload_BranchFollowsLoan()
        {
            var app = NewApp();
            app.MyBranches = new List<BranchModel> { new BranchModel { BranchId = "1" }, new BranchModel { BranchId = "2" }, new BranchModel { BranchId = "3" } };
            app.LoanSummary = new List<LoanSummaryModel> { new LoanSummaryModel { AccountId = "10", BranchId = "2" }, new LoanSummaryModel { AccountId = "11", BranchId = "3" } };

            // With no loan chosen yet, the first summary becomes current. MyBranch is the branch
            // whose BranchId matches that loan's.
            Assert.Equal("10", app.GetOrSetCurrentLoanAndMyBranch().AccountId);
            Assert.Equal("2", app.MyBranch.BranchId);

            // Passing a loan makes it current and moves MyBranch to that loan's branch, "3".
            Assert.Equal("11", app.GetOrSetCurrentLoanAndMyBranch(app.LoanSummary[1]).AccountId);
            Assert.Equal("3", app.MyBranch.BranchId);

            // A reload brings new objects; the chosen account stays current.
            app.LoanSummary = new List<LoanSummaryModel> { new LoanSummaryModel { AccountId = "10", BranchId = "2" }, new LoanSummaryModel { AccountId = "11", BranchId = "3" } };
            // Same, not Equal: the chosen account is looked up again by AccountId in the new list,
            // so the fresh object is returned.
            Assert.Same(app.LoanSummary[1], app.GetOrSetCurrentLoanAndMyBranch());
        }

        [Fact]
        public void ServerSettingReplacesSchemeAndHostOfTheThreeUrls()
        {
            var old = Environment.GetEnvironmentVariable("GARNOVEL_SERVER");
            // A server the runner already set is kept, otherwise a loopback address is used. The
            // old value is put back in finally so other tests see the environment unchanged.
            var server = old ?? "http://127.0.0.1:5080";
            Environment.SetEnvironmentVariable("GARNOVEL_SERVER", server);
            try
            {
                var config = new Config { Environment = global::Core.ConfigEnvironment.PROD };
                // Only the scheme and host change; the "/v4" path and the availability query
                // template stay as they are.
                Assert.Equal(server + "/v4", config.BaseUrl);
                Assert.Equal(server, config.RepayUrl);
                Assert.Equal(server + "/api/availability/v{0}/{1}/{2}?code=YOUR_FUNCTION_CODE", config.AvailabilityCheckUrl);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GARNOVEL_SERVER", old);
            }
        }
    }
}
