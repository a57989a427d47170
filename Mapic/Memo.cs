/*
 * Holds one map's memo text and a flag marking it as edited.
 */
namespace Mapic
{
    /// <summary>
    /// マップ1枚分のメモ
    /// </summary>
    public class Memo
    {
        public string Text;
        public bool EditFlag;

        public Memo()
        {
            Text = "";
            EditFlag = false;
        }
    }
}
