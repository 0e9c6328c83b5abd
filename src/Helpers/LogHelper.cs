/*
 * Writes log4net messages, errors under the logger for a caller-supplied type and info under this
 * helper's own logger, checking the level first and swallowing any exception so logging never
 * throws to callers.
 */
using System;
using log4net;

namespace Zalrilia.PC.Common.Helpers
{
    public class LogHelper
    {
        public static void WriteError(Type t, string message)
        {
            try {
                ILog logger = LogManager.GetLogger(t);
                if(logger.IsErrorEnabled) logger.Error(message);
            } catch {
            }
        }
        public static void WriteInfo(string message)
        {
            try {
                ILog logger = LogManager.GetLogger(typeof(LogHelper));
                if(logger.IsInfoEnabled) logger.Info(message);
            } catch {
            }
        }
    }
}
