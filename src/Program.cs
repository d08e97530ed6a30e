/*
 * Entry point: hands one MainService instance to the service control manager through
 * ServiceBase.Run.
 */
using System.ServiceProcess;

namespace Solsatra.Printer.ClientServiceDog
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new MainService[] 
 				{ 
					new MainService() 
				}); 
        }
    }
}
