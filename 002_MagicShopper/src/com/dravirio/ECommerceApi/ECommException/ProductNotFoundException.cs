using System;

namespace com.dravirio.ECommerceApi.ECommException
{
    public class ProductNotFoundException : ApplicationException
    {
        private string _message;

        /// <summary>
        /// Text goes to _message only, which ToString returns; base Message keeps its default.
        /// </summary>
        public ProductNotFoundException(string message)
        {
            _message = message;
        }
        public ProductNotFoundException(string message, Exception e) : base(message, e) { }

        public override string ToString()
        {
            return _message;
        }

    }


}
