/*
 * Adds two static helpers to FormMain that return constant booleans, ignoring any form state.
 */
namespace Zallarex.iPhoneBE.Forms
{
    public partial class FormMain : System.Windows.Forms.Form
    {

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
