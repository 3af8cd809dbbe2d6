/*
 * Exception for a missing order; ToString returns the stored text instead of the base type name
 * and stack trace.
 */
using System;

namespace MagicShopper.exceptions
{
    public class OrderNotFoundException : ApplicationException
    {
        private string _message;

        public OrderNotFoundException(string message)
        {
            _message = message;
        }

        public OrderNotFoundException(string message, Exception e) : base(message, e) { }

        public override string ToString()
        {
            return _message;
        }
    }
}
