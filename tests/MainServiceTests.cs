/*
 * Checks through reflection that MainService's private timer handler leaves its private isRun flag
 * false after a tick that throws.
 */
using System.Reflection;
using Xunit;

namespace Solsatra.Printer.ClientServiceDog.Tests
{
    public class MainServiceTests
    {
        [Fact]
        public void TickClearsBusyFlagEvenWhenTheCheckThrows()
        {
            // Under Mono, ServiceController.GetServices throws, so the tick ends in an exception.
            var service = new MainService();
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            try
            {
                // Invoke wraps the handler's exception in TargetInvocationException, which is
                // swallowed so the flag can still be read.
                typeof(MainService).GetMethod("jobTimer_Elapsed", flags).Invoke(service, new object[] { null, null });
            }
            catch (TargetInvocationException)
            {
            }
            Assert.False((bool)typeof(MainService).GetField("isRun", flags).GetValue(service));
        }
    }
}
