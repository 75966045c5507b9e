// Stand-in for OWIN's IAppBuilder and SignalR's MapSignalR: the project maps no hub, so mapping SignalR adds nothing to the pipeline.
namespace Owin
{
    public interface IAppBuilder { }

    public static class OwinExtensions
    {
        public static IAppBuilder MapSignalR(this IAppBuilder app) => app;
    }
}
