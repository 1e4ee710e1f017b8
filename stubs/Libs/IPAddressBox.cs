// Stand-in for the maker's IPv4 address control (JALBETIX.Windows.Forms.IPAddressBox): four octet
// boxes (digits only, 0-255) between dots; Text reads and writes the dotted address.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALBETIX.Windows.Forms
{
    /// <summary>
    /// An IPv4 address box. Typing a dot or a third digit moves on to the next octet, Backspace in an
    /// empty octet moves back. Text joins the four octets with dots, so an empty box reads "...".
    /// </summary>
    public class IPAddressBox : UserControl
    {
        private readonly TextBox[] octets = new TextBox[4];
        private readonly Label[] dots = new Label[3];
        private bool allowInternalTab = true;
        private bool autoHeight;
        private bool readOnly;

        public IPAddressBox()
        {
            this.SuspendLayout();
            for (int i = 0; i < this.octets.Length; i++)
            {
                TextBox octet = new TextBox();
                octet.BorderStyle = BorderStyle.None;
                octet.MaxLength = 3;
                octet.TextAlign = HorizontalAlignment.Center;
                octet.KeyPress += this.Octet_KeyPress;
                octet.KeyDown += this.Octet_KeyDown;
                octet.TextChanged += this.Octet_TextChanged;
                this.octets[i] = octet;
                this.Controls.Add(octet);
                if (i < this.dots.Length)
                {
                    Label dot = new Label();
                    dot.AutoSize = false;
                    dot.Text = ".";
                    dot.TextAlign = ContentAlignment.MiddleCenter;
                    this.dots[i] = dot;
                    this.Controls.Add(dot);
                }
            }
            this.ResumeLayout();
        }

        /// <summary>Whether Tab steps through the octets (true) or leaves the control from the first.</summary>
        public bool AllowInternalTab
        {
            get { return this.allowInternalTab; }
            set
            {
                this.allowInternalTab = value;
                for (int i = 1; i < this.octets.Length; i++)
                {
                    this.octets[i].TabStop = value;
                }
            }
        }

        /// <summary>Whether the height follows the font (one octet line plus the border).</summary>
        public bool AutoHeight
        {
            get { return this.autoHeight; }
            set
            {
                this.autoHeight = value;
                this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, BoundsSpecified.Height);
            }
        }

        public bool ReadOnly
        {
            get { return this.readOnly; }
            set
            {
                this.readOnly = value;
                foreach (TextBox octet in this.octets)
                {
                    octet.ReadOnly = value;
                }
            }
        }

        public override string Text
        {
            get { return string.Join(".", Array.ConvertAll(this.octets, octet => octet.Text)); }
            set
            {
                string[] parts = (value ?? string.Empty).Split('.');
                for (int i = 0; i < this.octets.Length; i++)
                {
                    this.octets[i].Text = i < parts.Length ? parts[i].Trim() : string.Empty;
                }
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.autoHeight)
            {
                height = this.octets[0].PreferredHeight + this.Height - this.ClientSize.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, BoundsSpecified.Height);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int dotWidth = TextRenderer.MeasureText(".", this.Font).Width;
            int octetWidth = Math.Max(0, (this.ClientSize.Width - this.dots.Length * dotWidth) / this.octets.Length);
            int octetHeight = this.octets[0].PreferredHeight;
            int top = Math.Max(0, (this.ClientSize.Height - octetHeight) / 2);
            for (int i = 0; i < this.octets.Length; i++)
            {
                int left = i * (octetWidth + dotWidth);
                this.octets[i].SetBounds(left, top, octetWidth, octetHeight);
                if (i < this.dots.Length)
                {
                    this.dots[i].SetBounds(left + octetWidth, top, dotWidth, octetHeight);
                }
            }
        }

        private void Octet_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox octet = (TextBox)sender;
            if (e.KeyChar == '.')
            {
                e.Handled = true;
                if (octet.Text.Length > 0 && octet.SelectionLength == 0)
                {
                    this.MoveTo(Array.IndexOf(this.octets, octet) + 1);
                }
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void Octet_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox octet = (TextBox)sender;
            if (e.KeyCode == Keys.Back && octet.SelectionStart == 0 && octet.SelectionLength == 0)
            {
                this.MoveTo(Array.IndexOf(this.octets, octet) - 1);
            }
        }

        private void Octet_TextChanged(object sender, EventArgs e)
        {
            TextBox octet = (TextBox)sender;
            int value;
            if (int.TryParse(octet.Text, out value) && value > 255)
            {
                octet.Text = "255";
            }
            else if (octet.Focused && octet.Text.Length == octet.MaxLength && octet.SelectionStart == octet.MaxLength)
            {
                this.MoveTo(Array.IndexOf(this.octets, octet) + 1);
            }
        }

        private void MoveTo(int index)
        {
            if (index >= 0 && index < this.octets.Length)
            {
                this.octets[index].Focus();
                this.octets[index].SelectAll();
            }
        }
    }
}
