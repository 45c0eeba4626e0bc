/*
 * Sets up log4net with two appenders. The file appender writes Info and above as UTF-8, and the
 * Sentry appender sends only Error and above. ConfigureLogging builds both, registers them with
 * BasicConfigurator, and then lowers the root to Info.
 */
using System.IO;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Sentry;
using Sentry.Log4Net;

namespace App
{
    class LogSetup
    {
        public static void ConfigureLogging(string logFile, string sentryDsn)
        {
            var fileAppender = CreateFileAppender(logFile);
            var appender = CreateSentryAppender(sentryDsn);
            BasicConfigurator.Configure(new IAppender[] { fileAppender, appender});

            var hierarchy = (Hierarchy) LogManager.GetRepository();
            // The root level filters out Debug events before any appender sees them, and each
            // appender's threshold is at or above this level.
            hierarchy.Root.Level = log4net.Core.Level.Info;
        }

        private static IAppender CreateFileAppender(string logFile)
        {
            var layout = new PatternLayout("[%-5p %date][%thread] %message%newline");
            // The pattern left-pads the level to five characters, so "INFO" becomes "INFO ".
            layout.ActivateOptions();
            var fileAppender = new FileAppender();
            fileAppender.File = logFile;
            fileAppender.Encoding = Encoding.UTF8;
            fileAppender.Threshold = log4net.Core.Level.Info;
            fileAppender.Layout = layout;
            // The file is truncated when it opens, so each run keeps only that session's log.
            fileAppender.AppendToFile = false;
            // MinimalLock holds the file open only during each write, so other code can read or
            // copy it in between.
            fileAppender.LockingModel = new FileAppender.MinimalLock();
            fileAppender.ActivateOptions();
            return fileAppender;
        }

        private static IAppender CreateSentryAppender(string sentryDsn)
        {
            var appender = new SentryAppender
            {
                DSN = sentryDsn,
                Threshold = log4net.Core.Level.Error
            };
            appender.Name = "SentryAppender";
            appender.ActivateOptions();
            return appender;
        }        
    }
}
