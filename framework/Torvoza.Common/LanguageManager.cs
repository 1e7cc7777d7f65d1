/*
 * Captions pass through unchanged: the three-argument lookup returns its default text and the
 * two-argument one returns its key. GridViewSetCaption therefore applies the given captions as
 * they are.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Common
{
    /// <summary>
    /// 多语言：本程序只有中文，界面文字按给出的文字显示。
    /// </summary>
    public static class LanguageManager
    {
        public static string GetLanguage(string formName, string key, string defaultText)
        {
            return defaultText;
        }

        public static string GetLanguage(string formName, string key)
        {
            return key;
        }

        /// <summary>
        /// Captions the columns of the view that exist; the others are skipped.
        /// </summary>
        public static void GridViewSetCaption(GridView gridView, string formName, string[] fieldNames, string[] captions)
        {
            // captions must be at least as long as fieldNames, or indexing past its end throws.
            for (int i = 0; i < fieldNames.Length; i++)
            {
                GridColumn column = gridView.Columns[fieldNames[i]];
                if (column != null) column.Caption = GetLanguage(formName, fieldNames[i], captions[i]);
            }
        }
    }
}
