// Stand-in for iiko Front's API (the host program).
using System;

namespace Resto.Front.Api.Data.Common
{
    public interface IEntity
    {
        Guid Id { get; }
    }
}
