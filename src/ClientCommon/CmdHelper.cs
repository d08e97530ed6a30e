/*
 * Runs a command line through cmd.exe with no console window, blocks until that process exits,
 * then disposes it.
 */
using System.Diagnostics;

namespace Solsatra.Printer.ClientCommon
{
    public static class CmdHelper
    {
        /// <summary>
        /// 通过命令行(cmd.exe /c)执行命令,并等待命令执行结束
        /// </summary>
        /// <param name="cmd">要执行的命令</param>
        public static void RunCmd(string cmd)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = "cmd.exe";
                // The /c switch makes cmd.exe exit once the command ends, so WaitForExit returns.
                process.StartInfo.Arguments = "/c " + cmd;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;//不显示命令行窗口
                process.Start();
                process.WaitForExit();
            }
        }
    }
}
