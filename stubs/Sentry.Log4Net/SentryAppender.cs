// Stand-in for the Sentry.Log4Net package, which no registry here serves: a log4net appender that
// sends each event passing its threshold to Sentry through the Sentry SDK.
using System;
using log4net.Appender;
using log4net.Core;

namespace Sentry.Log4Net
{
    public class SentryAppender : AppenderSkeleton
    {
        private IDisposable sdk;

        public string DSN { get; set; }

        /// <summary>
        /// Initialises the Sentry SDK with <see cref="DSN"/>.
        /// </summary>
        public override void ActivateOptions()
        {
            base.ActivateOptions();
            sdk = SentrySdk.Init(options => options.Dsn = DSN);
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            SentrySdk.CaptureEvent(new SentryEvent(loggingEvent.ExceptionObject)
            {
                Message = loggingEvent.RenderedMessage,
                Level = ToSentryLevel(loggingEvent.Level),
                Logger = loggingEvent.LoggerName
            });
        }

        /// <summary>
        /// Disposing the SDK flushes the queued events before it closes.
        /// </summary>
        protected override void OnClose()
        {
            sdk?.Dispose();
            base.OnClose();
        }

        private static SentryLevel ToSentryLevel(Level level)
        {
            if (level >= Level.Fatal) return SentryLevel.Fatal;
            if (level >= Level.Error) return SentryLevel.Error;
            if (level >= Level.Warn) return SentryLevel.Warning;
            if (level >= Level.Info) return SentryLevel.Info;
            return SentryLevel.Debug;
        }
    }
}
