/*
 * Runs as a Windows service that watches the service named SolsatraPrinterClientService and
 * restarts it when it is stopped. OnStart creates a timer that ticks every 10 seconds. Each tick
 * looks the service up and, if it is Stopped, issues an sc start command through CmdHelper.
 * Restarts are limited by errorCount and startDate, and the isRun flag keeps ticks from
 * overlapping.
 */
using Solsatra.Printer.ClientCommon;
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using System.Timers;

namespace Solsatra.Printer.ClientServiceDog
{
    public class MainService : ServiceBase
    {
        System.Timers.Timer jobTimer;
        /// <summary>
        /// 计数器
        /// </summary>
        int errorCount;

        /// <summary>
        /// Start of the current 10-minute restart window; set at construction and moved forward
        /// only when a stopped service is seen after the window expires.
        /// </summary>
        DateTime startDate;

        System.ComponentModel.IContainer components;

        public MainService()
        {
            startDate = DateTime.Now;
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            jobTimer = new System.Timers.Timer();
            jobTimer.Enabled = true;
            jobTimer.Interval = 10000;//执行间隔时间,单位为毫秒;每10秒检测一次服务状态
            jobTimer.Elapsed += new System.Timers.ElapsedEventHandler(jobTimer_Elapsed);
            jobTimer.Start();
        }

        protected override void OnStop()
        {
            //终止计时器
            if (jobTimer != null)
            {
                jobTimer.Enabled = false; //不可用设置
                jobTimer.Stop();
                jobTimer.Dispose();
                jobTimer = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName="SolsatraPrinterClientServiceDog";
        }

        #endregion

        /// <summary>
        /// Set while a tick is checking, since System.Timers.Timer raises Elapsed on pool threads
        /// and a slow check could overlap the next tick.
        /// </summary>
        bool isRun;

        void jobTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!isRun)
            {
                lock (this)
                {
                    // Checked again inside the lock because another tick may have set the flag
                    // before this one acquired the lock.
                    if (!isRun)
                    {
                        isRun = true;
                        try
                        {
                            using (var serviceController = ServiceController.GetServices().Where(x => x.ServiceName == "SolsatraPrinterClientService").FirstOrDefault())
                            {
                                // A service that is not found gives null and is ignored; only the
                                // Stopped status triggers a restart.
                                if (serviceController != null && serviceController.Status == ServiceControllerStatus.Stopped) //启动服务
                                {
                                    //计数器记录服务次数，尝试10分钟之内启动4次服务(4次之后前面10分钟之外重新计数)
                                    if (startDate.AddMinutes(10) <= DateTime.Now)
                                    {
                                        errorCount = 0;
                                        startDate = DateTime.Now;
                                    }

                                    // Post-increment lets the counts 0 to 3 through, so there are
                                    // at most four starts per window; after that no command runs
                                    // until the window resets.
                                    if (errorCount++ <= 3)
                                    {
                                        CmdHelper.RunCmd("sc start SolsatraPrinterClientService");
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Reset even when the check throws, so later ticks still check.
                            isRun = false;
                        }
                    }
                }
            }
        }
    }
}
