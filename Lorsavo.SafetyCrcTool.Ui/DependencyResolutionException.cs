using System;

namespace Lorsavo.SafetyCrcTool.Ui
{
    /// <summary>
    /// Indicates that an instance is required that is not available in the DI container.
    /// </summary>
    public class DependencyResolutionException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="DependencyResolutionException" /> class.</summary>
        /// <param name="message">The message that describes the error.</param>
        public DependencyResolutionException(string message) : base(message)
        {
        }
    }
}
