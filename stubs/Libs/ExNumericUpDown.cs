// Stand-in for the maker's numeric up-down control (JALBETIX.Windows.Forms.ExNumericUpDown): a plain
// NumericUpDown that shows MinimumText or MaximumText, when set, while its value stands at that end.
using System.Windows.Forms;

namespace JALBETIX.Windows.Forms
{
    public class ExNumericUpDown : NumericUpDown
    {
        private string minimumText;
        private string maximumText;

        /// <summary>Steps by Increment (the NumericUpDown behaviour); kept as the callers set it.</summary>
        public bool Arithmetic { get; set; }

        public string MinimumText
        {
            get { return minimumText; }
            set { minimumText = value; UpdateEditText(); }
        }

        public string MaximumText
        {
            get { return maximumText; }
            set { maximumText = value; UpdateEditText(); }
        }

        protected override void UpdateEditText()
        {
            if (minimumText != null && Value == Minimum)
                Text = minimumText;
            else if (maximumText != null && Value == Maximum)
                Text = maximumText;
            else
                base.UpdateEditText();
        }
    }
}
