// Stand-in for the maker's message box helper (JALBETIX_Common.JALBETIX_MessageBox): it hands on to
// System.Windows.Forms.MessageBox, with the owner form's title as caption.
using System.Windows.Forms;

namespace JALBETIX_Common
{
    /// <summary>
    /// Message boxes shown over an owner form. Abstract rather than static, so that the dotted
    /// namespace JALBETIX.Common can reach it through a derived class (see JALBETIX.Common.cs).
    /// </summary>
    public abstract class JALBETIX_MessageBox
    {
        /// <summary>Shows an error with an OK button.</summary>
        public static void ErrorMessage(Form owner, string text)
        {
            MessageBox.Show(owner, text, owner == null ? string.Empty : owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Asks for confirmation with OK and Cancel; returns the button chosen.</summary>
        public static DialogResult OKCancelMessage(Form owner, string text)
        {
            return MessageBox.Show(owner, text, owner == null ? string.Empty : owner.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
