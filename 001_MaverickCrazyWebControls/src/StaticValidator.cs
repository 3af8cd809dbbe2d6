/*
 * A validator that always fails and carries one error message; Validate only writes a trace line
 * and never changes the result.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Web.UI;

namespace Maverick.Crazy.Web.Controls
{
    [ToolboxItem(false)]
    internal class StaticValidator : IValidator
    {
        private string errorMessage;
 
        void IValidator.Validate()
        {
            Trace.WriteLine("StaticValidator.Validate()");
        }
 
        /// <summary>
        /// The setter discards its value, so nothing can mark this validator valid.
        /// </summary>
        bool IValidator.IsValid { get { return false; } set { } }
 
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }
    }
}
