using System;

namespace ALVONO
{
    /// <summary>
    /// The log the agent writes to.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message);

        void Information(string message);

        void Warning(string message);

        void Error(string message);

        void Error(Exception exception);
    }
}

namespace ALVONO.Logging
{
    // The logger lives in ALVONO itself, where its callers look for it; this namespace holds
    // nothing of its own.
}
