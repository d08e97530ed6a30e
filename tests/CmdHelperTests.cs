using Solsatra.Printer.ClientCommon;
using System.IO;
using Xunit;

namespace Solsatra.Printer.ClientServiceDog.Tests
{
    public class CmdHelperTests
    {
        [Fact]
        public void RunCmdRunsTheLineAndWaitsForIt()
        {
            var file = Path.GetTempFileName();
            try
            {
                // The line sleeps before it writes, so the file is still empty unless RunCmd waited.
                CmdHelper.RunCmd("sleep 1; echo started> " + file);
                Assert.Equal("started", File.ReadAllText(file).Trim());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
