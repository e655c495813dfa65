// Stand-in for iiko Front's API (the host program).
using System;
using Resto.Front.Api.Data;

namespace Resto.Front.Api
{
    public interface IOperationService
    {
        Guid GetHostAgentId();

        Terminal GetHostTerminal();

        Restaurant GetHostRestaurant();
    }
}
