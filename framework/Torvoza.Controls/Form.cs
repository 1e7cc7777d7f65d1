/*
 * Sets KeyPreview in the constructor, so every derived module form gets it.
 */
namespace Torvoza.Controls
{
    /// <summary>
    /// 模块窗体的基类：窗体先收到按键（快捷键挂在窗体上）。
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        public Form()
        {
            KeyPreview = true;
        }
    }
}
