/*
 * Button that carries a byte code, which the choice dialog reads on click.
 */
using System.Windows.Forms;

namespace Mapic
{
    // 拡張してItemというフィールドを付加したButton
    internal class ItemButton : Button
    {
        public byte Item;

        public ItemButton()
        {
            this.Item = 0;
        }
    }
}
