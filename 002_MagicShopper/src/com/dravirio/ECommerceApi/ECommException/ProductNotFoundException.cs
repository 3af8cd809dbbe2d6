using System;

namespace com.dravirio.ECommerceApi.ECommException
{
    public class ProductNotFoundException : ApplicationException
    {
        private string _message;

        /// <summary>
        /// Text goes to _message, which ToString returns; without an inner exception base Message keeps its default.
        /// </summary>
        public ProductNotFoundException(string message)
        {
            _message = message;
        }
        public ProductNotFoundException(string message, Exception e) : base(message, e) { _message = message; }

        public override string ToString()
        {
            return _message;
        }

    }


}
