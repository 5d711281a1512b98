namespace TormeRo.Core.Model.DataTypes
{
    /// <summary>
    /// The precision of a date
    /// </summary>
    public enum DatePrecision
    {
        /// <summary>The full date and time</summary>
        Full,
        /// <summary>The year alone</summary>
        Year,
        /// <summary>The year and month</summary>
        Month,
        /// <summary>The date</summary>
        Day,
        /// <summary>The date and hour</summary>
        Hour,
        /// <summary>The date, hour and minute</summary>
        Minute,
        /// <summary>The date and time to the second</summary>
        Second
    }
}
