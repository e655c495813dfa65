// Stand-in for iiko Front's API (the host program).
namespace Resto.Front.Api
{
    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }
}
