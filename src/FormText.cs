/*
 * Editor window for the overlay text: changes to the text, the position spinners, the font and the
 * background colour are pushed both to the main form and to the preview label. The text may hold
 * %date%, %time% and %count% tokens, which are expanded only for the preview label while the main
 * form keeps the raw text. After each position change a 700 ms timer fires once and makes the
 * preview fetch its picture again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PerioS
{
    public partial class FormText : Form
    {
        FormMain frmMain;
        FormPreview frmPreview;

        public FormText(FormPreview frmPrevParam, FormMain frmMainParam)
        {
            InitializeComponent();

            frmMain = frmMainParam;
            frmPreview = frmPrevParam;

            int y1 = frmMain.getY1();   //read before udX1's change handler writes udY1 back to the main form
            // Values above 640 for x or 480 for y throw here, as a NumericUpDown rejects values
            // beyond its Maximum.
            udX1.Value = frmMain.getX1();
            udY1.Value = y1;
        }

        public void updatePos1()
        {
            // Uses the same read order as the constructor; any exception, such as a value beyond a
            // spinner's Maximum, is ignored.
            try
            {
                int y1 = frmMain.getY1();
                udX1.Value = frmMain.getX1();
                udY1.Value = y1;
            }
            catch (Exception) { }//do nothing when thrown
        }

        //when value x or y has changed
        private void ud_ValueChanged(object sender, EventArgs e)
        {
            // Disabling and then enabling restarts the countdown, so a quick run of changes gives
            // one picture refresh 700 ms after the last one.
            timer1.Enabled = false;

            // Both coordinates are written because either spinner's change lands in this one
            // handler.
            frmMain.setX1((int)udX1.Value);
            frmMain.setY1((int)udY1.Value);

            // Spinner values are relative to the picture box, so its offset is added; x = 30 with
            // the picture box at left 10 gives a label left of 40.
            frmPreview.setLtext1Position(new Point((int)udX1.Value + frmPreview.getPb1Position().X, (int)udY1.Value + frmPreview.getPb1Position().Y));

            timer1.Enabled = true;
        }

        private void tbText1_TextChanged(object sender, EventArgs e) { processText1(); }  
        public void processText1()
        {
            string time;
            string date;

            DateTime dt = DateTime.Now;

            // Time uses dots as separators, so 14:05:09 becomes "14.05.09".
            time = string.Format("{0:HH.mm.ss}", dt);    //format time
            date = string.Format("{0:yyyy-MM-dd}", dt);

            //process for viewing in the div label
            string tempStr = tbText1.Text.Replace("%date%", date);  //replace special sequences for real text
            tempStr = tempStr.Replace("%time%", time);
            // The count is taken at the moment of editing; the preview label changes only when
            // processText1 runs again.
            tempStr = tempStr.Replace("%count%", frmMain.getNumDwnl().ToString());
            //set in the main window
            frmMain.setStrText1(tbText1.Text);
            //set in preview window
            frmPreview.setLtext1Text(tempStr);
            
        }

        private void fontDialog1_Apply(object sender, EventArgs e)
        {
            // Applies the font to both forms and reuses the colour last picked in colorDialog1 as
            // the label background.
            frmMain.setFont1(fontDialog1.Font);
            frmPreview.setLtext1Font(fontDialog1.Font);
            frmPreview.setLtext1BgColor(colorDialog1.Color);
        }

        private void bFont1_Click(object sender, EventArgs e)
        {
            //call font select dialog
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                // On OK the font and colour go to the preview label and to the main form, the
                // colour as a solid brush.
                frmPreview.setLtext1Font(fontDialog1.Font);
                frmPreview.setLtext1ForeColor(fontDialog1.Color);
                frmMain.setText1brush(new SolidBrush(fontDialog1.Color));
                frmMain.setFont1(fontDialog1.Font);
            }

        }

        private void bColor_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                frmPreview.setLtext1BgColor(colorDialog1.Color);
                frmMain.setText1bgColor(new SolidBrush(colorDialog1.Color));
            }

        }

        private void FormText_FormClosed(object sender, FormClosedEventArgs e)
        {
           // Lets the preview's text button open this window again after the user closes it.
           frmPreview.textOpen = false;
        }

        private void bDate_Click(object sender, EventArgs e)
        {
            // Inserts the token at the caret; setting Text raises TextChanged, which runs
            // processText1.
            tbText1.Text = tbText1.Text.Insert(tbText1.SelectionStart, "%date% ");
        }

        private void bTime_Click(object sender, EventArgs e)
        {
            tbText1.Text = tbText1.Text.Insert(tbText1.SelectionStart, "%time% ");
        }

        private void bCount_Click(object sender, EventArgs e)
        {
            tbText1.Text = tbText1.Text.Insert(tbText1.SelectionStart, "%count% ");
        }

        private void bDate_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// One-shot: refreshes the preview picture, then stops until the next position change
        /// restarts it.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            frmPreview.updatePic();
            timer1.Enabled=false;
        }

        public void setFrmPrev(FormPreview _frmPrev)
        {
            frmPreview = _frmPrev;
        }

        private void FormText_LocationChanged(object sender, EventArgs e)
        {
            // The main form receives this window's position on every move.
            frmMain.setWinTextLeft(this.Location.X);
            frmMain.setWinTextTop(this.Location.Y);
        }
        public void setText1(string _text1)
        {
            tbText1.Text = _text1;
        }

        public void setText1Pos(Point location)
        {
            lText.Location = location;
        }

        private void cbTransp1_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
