/*
 * Exception for failed menu setup that reports its own stored text from ToString.
 */
using System;

namespace MagicShopper.exceptions
{
    public class MenuInitialiazationException : ApplicationException
    {
        private string _message;

        /// <summary>
        /// Text goes only to _message, so base Message keeps its default.
        /// </summary>
        public MenuInitialiazationException(string message)
        {
            _message = message;
        }

        public MenuInitialiazationException(string message, Exception e):base(message, e){}

        public override string ToString()
        {
            return _message;
        }
    }
}
