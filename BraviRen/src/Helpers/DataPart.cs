using System;

namespace BraviRen.Helpers
{
    /// <summary>
    /// DataPart object created to hold each element of data segment
    /// </summary>
    internal class DataPart
    {

        #region Constructor

        internal DataPart() { }

        internal DataPart(int startPoint)
        {
            // StartPoint is the index of the marker value that closed this segment, or the last
            // index for the trailing segment.
            StartPoint = startPoint;
        }
        #endregion Constructor

        #region Internal methods 

        /// <summary>
        /// Range for result aspt to be 0
        /// </summary>
        private const double Epsilon = 0.00001;

        #endregion Internal methods 

        #region Fields 

        /// <summary>
        /// Get Set Variable for debugging class that calculates arrays
        /// </summary>
        public int StartPoint { get; set; }

        /// <summary>
        /// Get/Set Property for average values
        /// </summary>
        public double Average { get; set; }

        /// <summary>
        /// Get/Set Property for StDev values
        /// </summary>
        public double StDev { get; set; }

        /// <summary>
        /// Get Var Property for combining standard deviation and average
        /// </summary>
        public double Var
        {
            get
            {
                // Var is the coefficient of variation in percent, e.g. Average 20 and StDev 2 give
                // 10. An average within Epsilon of zero gives 0 instead of dividing by a near-zero
                // value.
                return Math.Abs(Average - 0) > Epsilon ? (StDev / Average) * 100 : 0;
            }
        }
        #endregion Fields 
    }

}
