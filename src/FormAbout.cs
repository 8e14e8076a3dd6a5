/*
 * the about dialog: the constructor builds its labels and button, and bClose's click closes it.
 */
using System;
using System.Windows.Forms;

namespace PerioS
{
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
