/*
 * Checks that ExceptionFormatter.MessageFor flattens nested AggregateExceptions into their inner
 * messages and returns other exceptions' messages as they are.
 */
using System;
using Xunit;

namespace Brironix.CloudFactory.Shared.GUI.Tests
{
    public class ExceptionFormatterTests
    {
        [Fact]
        public void JoinsTheMessagesOfNestedAggregateExceptions()
        {
            var exception = new AggregateException(
                new InvalidOperationException("first"),
                new AggregateException(new TimeoutException("second"), new ArgumentException("third")));

            // Inner messages come depth first in their given order, joined by CRLF, and the
            // aggregates' own messages are left out.
            Assert.Equal("first\r\nsecond\r\nthird", ExceptionFormatter.MessageFor(exception));
        }

        [Fact]
        public void GivesThePlainMessageOfAnyOtherException()
        {
            Assert.Equal("plain", ExceptionFormatter.MessageFor(new InvalidOperationException("plain")));
        }
    }
}
