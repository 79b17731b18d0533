/*
 * Swallows window message 515 on a tree with check boxes when the point in its LParam lands in a
 * strip just left of a node's image. All other messages go to the base TreeView.
 */
namespace Zallarex.iPhoneBE.Controls
{
    using Data;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class MyTreeView : TreeView
    {
        private const int MARGIN = 12;

        protected override void WndProc(ref Message m)
        {
            if ((m.Msg == 515) && this.CheckBoxes)
            {
                if (this.HitTestCustom(m))
                {
                    // A zero result, with the base handler skipped, keeps the default handling
                    // from running for a hit.
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private static int LOWORD(IntPtr i) => 
            (i.ToInt32() & 0xffff);

        private static int HIWORD(IntPtr i) => 
            (i.ToInt32() >> 0x10);

        private bool HitTestCustom(Message m)
        {
            int x = LOWORD(m.LParam);
            int y = HIWORD(m.LParam);
            TreeNode node = this.GetNodeAt(x, y);
            if (node == null)
            {
                return false;
            }
            int imageWidth = (this.ImageList != null) ? this.ImageList.ImageSize.Width : 0;
            Rectangle bounds = node.Bounds;
            // With Bounds.Left 40 and a 16-pixel image, right is 20 and left is 8, so x from 8 to
            // 20 inclusive counts as a hit.
            int right = checked(bounds.Left - 4 - imageWidth);
            int left = checked(right - MARGIN);
            if (left > x)
            {
                return false;
            }
            return x <= right;
        }
    }
}
