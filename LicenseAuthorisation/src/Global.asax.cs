using System;
using System.Threading;
using System.Web;

namespace ASP
{
    /// <summary>
    /// The application class; site/Global.asax inherits it, and pages cast
    /// Context.ApplicationInstance to it.
    /// </summary>
    public class global_asax : HttpApplication
    {
        private static Timer scheduleReportTimer;

        /// <summary>Sends the scheduled report e-mails that are due, each minute.</summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                clsSendScheduleReportEmail.LoadStaticCache();
                return;
            }
            // Mono's cache ends the process when an update callback inserts into the cache, as
            // LoadStaticCache's callbacks do, so there a timer does what each callback does.
            scheduleReportTimer = new Timer(state =>
            {
                clsSendScheduleReportEmail.App_call = false;
                clsSendScheduleReportEmail.SendMail();
                scheduleReportTimer.Change(TimeSpan.FromMinutes(1), Timeout.InfiniteTimeSpan);
            }, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            scheduleReportTimer.Change(TimeSpan.Zero, Timeout.InfiniteTimeSpan);
        }
    }
}
