// Stand-in for iiko Front's API (the host program).
using System;
using Resto.Front.Api.Data.Common;

namespace Resto.Front.Api.Data
{
    public sealed record Terminal(Guid Id, string Name) : IEntity;
}
