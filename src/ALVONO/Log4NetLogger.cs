using System;
using log4net;

namespace ALVONO
{
    /// <summary>
    /// Writes to log4net. The log4net logger is looked up on each call, so an instance made before
    /// log4net is configured still writes with the configuration loaded afterwards.
    /// </summary>
    public class Log4NetLogger : ILogger
    {
        private static ILog Log
        {
            get { return LogManager.GetLogger(typeof(Log4NetLogger)); }
        }

        public void Debug(string message)
        {
            Log.Debug(message);
        }

        public void Information(string message)
        {
            Log.Info(message);
        }

        public void Warning(string message)
        {
            Log.Warn(message);
        }

        public void Error(string message)
        {
            Log.Error(message);
        }

        public void Error(Exception exception)
        {
            Log.Error(exception.Message, exception);
        }
    }
}
