using System;
using System.Data;
using System.IO;
using System.Linq;
using static Torvoza.Core.ConvertService;
using static Torvoza.Fgs.Agent.AgentDatabase;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// Goods data.
    /// </summary>
    public static class Goods
    {
        /// <summary>
        /// The sizes of the goods' size group, by SizeIndex.
        /// </summary>
        public static string[] GetGoodsSizeList(string goodsNo)
        {
            DataTable dt = Fill("SELECT s.Size FROM Goods g JOIN SizeGroup s ON s.SizeGroup = g.SizeGroup WHERE g.Goods_No = @p0 ORDER BY s.SizeIndex", goodsNo);
            return dt.Rows.Cast<DataRow>().Select(r => ConvertToString(r[0])).ToArray();
        }
    }

    /// <summary>
    /// Goods pictures.
    /// </summary>
    public static class GoodsPicture
    {
        /// <summary>
        /// A picture of one colour of a goods.
        /// </summary>
        public class PictureData
        {
            internal PictureData(string url)
            {
                Url = url;
            }

            public string Url { get; private set; }
        }

        /// <summary>
        /// The colour's picture, or null. With resolveUrl a relative Url becomes an absolute file URI
        /// against the database file's directory; absolute URLs stay.
        /// </summary>
        public static PictureData GetGoodsPictureData(string goodsNo, string colorID, bool resolveUrl)
        {
            DataTable dt = Fill("SELECT Url FROM GoodsPicture WHERE Goods_No = @p0 AND ColorID = @p1", goodsNo, colorID);
            if (dt.Rows.Count == 0) return null;
            string url = ConvertToString(dt.Rows[0]["Url"]).Trim();
            if (resolveUrl && url != "" && !url.Contains("://"))
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(FileName));
                url = new Uri(Path.GetFullPath(Path.Combine(dir, url.Replace('\\', Path.DirectorySeparatorChar)))).AbsoluteUri;
            }
            return new PictureData(url);
        }
    }
}
