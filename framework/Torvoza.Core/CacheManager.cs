using Torvoza.Fgs.Agent;

namespace Torvoza.Core
{
    /// <summary>
    /// Settings of the company database.
    /// </summary>
    public static class CacheManager
    {
        /// <summary>
        /// The largest size count of any size group: the bill columns run S1..S{MaxSizeCount}.
        /// </summary>
        public static int MaxSizeCount
        {
            get { return ConvertService.ConvertToInt(AgentDatabase.Scalar("SELECT IFNULL(MAX(SizeIndex), 0) FROM SizeGroup")); }
        }

        /// <summary>
        /// The value of an Options row, or "".
        /// </summary>
        public static string GetOption(string name)
        {
            return ConvertService.ConvertToString(AgentDatabase.Scalar("SELECT Value FROM Options WHERE Name = @p0", name));
        }
    }
}
