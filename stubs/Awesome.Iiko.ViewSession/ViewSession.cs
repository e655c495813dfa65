// Stand-in for Awesome.Iiko.ViewSession, the view library: no windows are shown here.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
