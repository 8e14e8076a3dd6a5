/*
 * Shows the main form's current image in a picture box with a draggable text label laid over it,
 * and keeps the label's position, text and styling in step with the main form and a companion text
 * editor window. The constructor creates that editor and, for camera capture, starts a timer that
 * fetches a new image every 500 ms and disables manual refresh. Dragging the label writes its
 * offset inside the picture box back to the main form through setX1/setY1, and releasing the mouse
 * fetches the image again. Moving or closing this form is reported to the main form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PerioS
{
    public partial class FormPreview : Form
    {
        /// <summary>
        /// All image fetches and text settings in this form are read from or written to this main
        /// form.
        /// </summary>
        FormMain frmMain;
        /// <summary>
        /// Created in the constructor, recreated by bText_Click once disposed, and disposed when
        /// this form closes.
        /// </summary>
        FormText frmText;
        /// <summary>
        /// drag is true between MouseDown and MouseUp on the label; x_diff and y_diff hold the grab
        /// point inside the label, so that point stays under the cursor while dragging.
        /// </summary>
        bool drag = false; int x_diff = 0; int y_diff = 0;
        /// <summary>
        /// FormText clears this when its window closes, so the next bText click opens it again
        /// instead of hiding it.
        /// </summary>
        public bool textOpen = false;

        public FormPreview(FormMain frmMainParam, captureTypes capType)
        {
            InitializeComponent();
            frmMain = frmMainParam;
            // For camera capture timer1 keeps replacing the picture, so the manual refresh button
            // is disabled; other capture types are refreshed only on demand.
            if (capType == captureTypes.CAMERA)
             {
                timer1.Enabled = true;
                bRefresh.Enabled = false;
              }
             else timer1.Enabled = false;
                 // The editor gets both this form and the main form so it can push each change to
                 // both.
                 frmText = new FormText(this,frmMain);
            
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormPreview_Load(object sender, EventArgs e)
        {
            //show cursor
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            // The stored coordinates are relative to the picture box, so its offset is added to
            // place the label on the form; stored x1 = 30 with the picture box at left 10 gives
            // lText1.Left = 40.
            try
            {
                pictureBox1.Image = frmMain.getImage();
                lText1.Text = frmMain.getStrText1();
                lText1.Left = frmMain.getX1() + pictureBox1.Left;
                lText1.Top = frmMain.getY1() + pictureBox1.Top;
            }
            catch (Exception ex)
            {                
                System.Windows.Forms.MessageBox.Show(ex.ToString(), "Error");
                // Clearing the main form's flag before closing lets the preview be opened again
                // after a failed load.
                frmMain.prevOpen=false;
                this.Close();
            }
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            pictureBox1.Image = frmMain.getImage();
        }

        private void resizePictBox()
        {        
              
        }

        private void FormPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            bRefresh.Enabled = true;
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On failure the timer is stopped, so the error box appears once rather than every 500 ms.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                pictureBox1.Image = frmMain.getImage();
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Can't acquire an image from webcam","Error (frmPreview.timer1_Tick)");
                timer1.Enabled = false;
            }
        }

        private void FormPreview_FormClosed_1(object sender, FormClosedEventArgs e)
        {
            frmMain.prevOpen = false;

            // Closing the preview also takes down its editor window, since that window writes into
            // this form's label.
            if (frmText != null) frmText.Dispose();          
            
            frmMain.setBprevBgColor(System.Drawing.SystemColors.ButtonFace);
        }

        private void bText_Click(object sender, EventArgs e)
        {
            if (!textOpen)
            {
                textOpen = true;
                // The editor is disposed when the user closes it, so a fresh one is built before
                // it is shown again.
                if (frmText.IsDisposed) frmText = new FormText(this,frmMain);
                // Places the editor against the right edge of this form; this form at (100, 50)
                // and 680 wide puts it at (780, 50).
                frmText.Location = new Point(this.Location.X+this.Width, this.Location.Y);
                frmText.setText1(frmMain.getStrText1());
                frmText.setText1Pos(new Point(frmMain.getX1(), frmMain.getY1()));
                frmText.updatePos1();
                // Expands the text tokens and fills the preview label before the editor appears.
                frmText.processText1();
                frmText.Show();
            }
            else
            {
                textOpen = false;
                // Hiding keeps the same editor instance for the next toggle.
                frmText.Hide();
            }                             
        }

        private void lText1_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                // e.X and e.Y are relative to the label, so adding its position gives the cursor
                // in form coordinates; subtracting x_diff/y_diff then gives the new top-left
                // corner.
                int posX = lText1.Left + e.X;
                int posY = lText1.Top + e.Y;
                //when label is inside picturebox -> we can move it
                if (posX - pictureBox1.Left-x_diff >= 0 && posY - pictureBox1.Top- y_diff >= 0 && posX - x_diff + lText1.Width <= pictureBox1.Width + pictureBox1.Left && posY - y_diff + lText1.Height <= pictureBox1.Height + pictureBox1.Top)
                {
                    // The move is taken only if the whole label stays inside the picture box,
                    // otherwise the label stays put; with the picture box at left 10 and 640 wide,
                    // a 100-wide label can have Left from 10 to 550.
                    lText1.Left = posX - x_diff;
                    lText1.Top = posY - y_diff;
                    // Stored relative to the picture box, the same way FormPreview_Load reads them
                    // back.
                    frmMain.setX1(lText1.Left - pictureBox1.Left);
                    frmMain.setY1(lText1.Top - pictureBox1.Top);

                    // Brings the editor's x/y spinners in line with the dragged position.
                    frmText.updatePos1();
                }
            }
        }

        //finished dragging so update a picture
        private void lText1_MouseUp(object sender, MouseEventArgs e)
        {
            this.updatePic();
            // After this, mouse moves do nothing until the next MouseDown on the label.
            drag = false;
        }

        private void lText1_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            x_diff = e.X;
            y_diff = e.Y;
        }

        //updates a picture into picturebox from a main frm
        public void updatePic()
        {
            // Also called by the editor's timer after a position change there.
            Image img = frmMain.getImage();
            pictureBox1.Image = img;
        }

        //these methods are needed for the text settings of frmMain, because some properties are beeing updated in the text editor window
        #region frmPrev "long hand" Getters and Setters
        public Point getPb1Position()
        {
            // The editor adds this offset to its picture-relative spinner values to get form
            // coordinates for the label.
            return new Point(pictureBox1.Left, pictureBox1.Top);
        }
        public Point getLtext1Position()
        {
            return new Point(lText1.Left, lText1.Top);
        }
        public void setLtext1Position(Point newPosition)
        {
            lText1.Left = newPosition.X;
            lText1.Top = newPosition.Y;
        }
        public string getLtext1Text()
        {
            return lText1.Text;
        }
        public void setLtext1Text(string newText)
        {
            lText1.Text = newText;
        }
        public Color getLtext1ForeColor()
        {
            return lText1.ForeColor;
        }
        public void setLtext1ForeColor(Color newColor)
        {
            lText1.ForeColor = newColor;
        }
        public Point getLtext1Size()
        {
            // Width and height are packed into a Point: X is the width, Y the height.
            return new Point(lText1.Width, lText1.Height);
        }
        public Color getLtext1BgColor()
        {
            return lText1.BackColor;
        }
        public void setLtext1BgColor(Color newColor)
        {
            lText1.BackColor = newColor;
        }
        public Font getLtext1Font()
        {
            return lText1.Font;
        }
        public void setLtext1Font(Font newFont)
        {
            lText1.Font = newFont;
        }
        #endregion
        private void FormPreview_Move(object sender, EventArgs e)
        {
            // The main form receives the window's screen position on every move.
            frmMain.setPrevX(this.Location.X);
            frmMain.setPrevY(this.Location.Y);
        }
    }
}
