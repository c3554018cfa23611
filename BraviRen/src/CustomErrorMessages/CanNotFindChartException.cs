namespace BraviRen.CustomErrorMessages
{
    using System;

    /// <summary>
    /// Class CanNotFindChartException.
    /// Implements the <see cref="System.Exception" />
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class CanNotFindChartException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanNotFindChartException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public CanNotFindChartException(string message)
            : base(string.Format("Can Not Find Chart Template - {0}", message))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanNotFindChartException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public CanNotFindChartException(string message, Exception inner)
            : base(string.Format("Can Not Find Chart Template - {0}", message), inner)
        {
        }
    }
}
