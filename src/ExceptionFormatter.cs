/*
 * Turns an exception into display text, flattening aggregate exceptions into one line per inner
 * exception.
 */
using System;
using System.Linq;

namespace Brironix.CloudFactory.Shared.GUI
{
    public static class ExceptionFormatter
    {
        /// <summary>
        /// Recurses into nested AggregateExceptions but never follows InnerException; an aggregate
        /// of "A" and "B" gives "A\r\nB".
        /// </summary>
        public static string MessageFor(Exception exception)
            => !(exception is AggregateException) ?
                   exception.Message :
                   string.Join("\r\n", (exception as AggregateException).InnerExceptions.Select(MessageFor));
    }
}
