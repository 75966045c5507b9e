/*
 * OWIN startup that maps SignalR endpoints onto the application.
 */
using Owin;
using System.Web.Routing;

namespace time.track_portal
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            app.MapSignalR();
        }
    }
}
