// Stand-in for iiko Front's API (the host program).
using System;

namespace Resto.Front.Api.Data
{
    public sealed record Terminal(Guid Id, string Name);
}
