namespace Torvoza.Core
{
    /// <summary>
    /// The logged-in session.
    /// </summary>
    public static class GlobalObject
    {
        /// <summary>
        /// The logged-in user; the host sets it at login.
        /// </summary>
        public static string UserID { get; set; } = "";
    }
}
