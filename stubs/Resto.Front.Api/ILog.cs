// Stand-in for iiko Front's API (the host program).
using System;

namespace Resto.Front.Api
{
    public interface ILog
    {
        void Error(string message, Exception exception);

        void Error(string message);

        void Info(string message);

        void Warn(string message);
    }
}
