namespace Regent.Report.Define
{
    /// <summary>
    /// Shared report settings.
    /// </summary>
    public static class ReportHelper
    {
        /// <summary>
        /// The operator whose report choices are saved; the host sets it at login.
        /// </summary>
        public static string Operator { get; set; } = "";

        /// <summary>
        /// The kind of value a report field holds.
        /// </summary>
        public enum DataValueType
        {
            String,
            Number,
            Date,
            Boolean
        }
    }
}
