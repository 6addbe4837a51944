using Android.App;
using GarnoVel.AndroidHost;
using Xunit;

namespace GarnoVel.Tests.Jobs
{
    [Collection("Device")]
    public class LoginJobsTests
    {
        [Fact]
        public void LogInShowsMyAccount()
        {
            Phone.Start();
            Phone.Shows("Log In");
            Phone.LogInAnn();
            Phone.Shows("My Account", "Loan #1001001");
        }
    }
}
