// Stand-in for iiko Front's API (the host program).
namespace Resto.Front.Api.Data
{
    public sealed record Restaurant(string Name, string DepartmentCode);
}
