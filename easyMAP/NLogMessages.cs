/*
 * Static wrappers that pass errors, warnings, info and trace messages to one NLog logger created
 * for this class. Info logs the name of the method that called it, found by walking the stack,
 * with "{ " in front for an opened status and "} " for a closed one. Status must not be null,
 * because its Value is read.
 */
using System;
using NLog;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;

namespace easyMAP
{
    public class NLogMessages
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        public static void Error(Exception exception, string message)
        {
            logger.Error(exception, message);
        }

        public static void Warning(string message)
        {
            logger.Warn(message);
        }

        public static void Info(string message, LogStatus? status)
        {
            // Frame 0 is GetMethod and frame 1 is Info, so frame 2 is the method that called Info.
            string method = GetMethod(2);
            if (status.Value == LogStatus.Opened)
                logger.Info("{ " + method);
            else if (status.Value == LogStatus.Closed)
                logger.Info("} " + method);
            else
                logger.Info(method);
        }

        public static void Trace(string message)
        {
            logger.Trace(message);
        }

        /// <summary>
        /// Keeping GetMethod out of inlining keeps it as its own stack frame, so the fixed index 2
        /// in Info still points at Info's caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static string GetMethod(int index)
        {
            StackTrace st = new StackTrace();
            StackFrame sf = st.GetFrame(index);
            return sf.GetMethod().Name;
        }
    }
}
