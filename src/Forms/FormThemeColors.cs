/*
 * Builds a borderless Word color-picker palette from the active document's theme. The constructor
 * creates three blocks of 20×20 buttons on a 23-pixel pitch: ten theme colors at y=30, a 5×10 grid
 * of their lighter and darker shades from y=60, and ten fixed colors at y=196. Every button shares
 * Button_Click, which stores its BackColor in ColorSelect and closes the form, so the caller reads
 * ColorSelect afterwards. The three mouse handlers share mouseOffset and isMouseDown so the
 * caption-less form can be dragged.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Forms
{
    public partial class FormThemeColors : Form
    {
        /// <summary>
        /// Keeps its default (Color.Empty) if the form closes without a swatch click.
        /// </summary>
        public System.Drawing.Color ColorSelect;
        /// <summary>
        /// Read once, when the form is constructed, so the palette reflects the document that was
        /// active at that moment.
        /// </summary>
        private readonly Microsoft.Office.Interop.Word.Document _doc = Globals.ThisAddIn.Application.ActiveDocument;
        public FormThemeColors()
        {
            InitializeComponent();
            System.Drawing.Color[] StandartColors = new System.Drawing.Color[10];
            StandartColors[0] = System.Drawing.Color.FromArgb(192, 0, 0);
            StandartColors[1] = System.Drawing.Color.FromArgb(255, 0, 0);
            StandartColors[2] = System.Drawing.Color.FromArgb(255, 192, 0);
            StandartColors[3] = System.Drawing.Color.FromArgb(255, 255, 0);
            StandartColors[4] = System.Drawing.Color.FromArgb(146, 208, 80);
            StandartColors[5] = System.Drawing.Color.FromArgb(0, 176, 80);
            StandartColors[6] = System.Drawing.Color.FromArgb(0, 176, 240);
            StandartColors[7] = System.Drawing.Color.FromArgb(0, 112, 192);
            StandartColors[8] = System.Drawing.Color.FromArgb(0, 32, 96);
            StandartColors[9] = System.Drawing.Color.FromArgb(112, 48, 160);
            // Rows 1–5 hold one factor per shade row, indexed by theme column; row 0 stays zero
            // and is never read, because the shade loop reads row j+1. Negative factors darken,
            // positive ones lighten.
            double[,] Shading = new double[6, 10];
            Shading[1, 0] = 0.5;
            Shading[1, 1] = -0.05;
            Shading[1, 2] = 0.90;
            Shading[1, 3] = -0.10;
            Shading[1, 4] = 0.80;

            Shading[2, 0] = 0.35;
            Shading[2, 1] = -0.15;
            Shading[2, 2] = 0.75;
            Shading[2, 3] = -0.25;
            Shading[2, 4] = 0.60;

            Shading[3, 0] = 0.25;
            Shading[3, 1] = -0.25;
            Shading[3, 2] = 0.50;
            Shading[3, 3] = -0.50;
            Shading[3, 4] = 0.40;

            Shading[4, 0] = 0.15;
            Shading[4, 1] = -0.35;
            Shading[4, 2] = 0.25;
            Shading[4, 3] = -0.75;
            Shading[4, 4] = -0.25;

            Shading[5, 0] = 0.05;
            Shading[5, 1] = -0.50;
            Shading[5, 2] = 0.10;
            Shading[5, 3] = -0.90;
            Shading[5, 4] = -0.50;

            // Columns 5–9 have no values of their own and take column 4's factors, so theme colors
            // 5–10 share a single shading pattern.
            for (int i = 0; i < 6; i++)
            {
                for (int j = 5; j < 10; j++)
                {
                    Shading[i, j] = Shading[i, 4];
                }
            }

            for (int i = 0; i < 10; i++)
             {
                 Button NewColor = new System.Windows.Forms.Button();
                 
                 //главные цвета
                 int getMainColor = _doc.DocumentTheme.ThemeColorScheme.Colors((MsoThemeColorSchemeIndex)(i + 1)).RGB;
                 // Word packs the color as red in the low byte, then green, then blue. For
                 // example, 65535 gives R=255, G=255, B=0.
                 var R = getMainColor & 255;
                 var G = (getMainColor / 256) & 255;
                 var B = (getMainColor / 65536) & 255;
                 System.Drawing.Color MainColor = System.Drawing.Color.FromArgb(R, G, B);

                 NewColor.FlatAppearance.BorderSize = 0;
                 NewColor.FlatStyle = FlatStyle.Flat;
                 // With i=9 the swatch starts at x=222 and ends at 242, which fits the 256-pixel
                 // client width.
                 NewColor.Location = new System.Drawing.Point(i * 23 + 15, 30);
                 NewColor.Name = String.Format("btnMainColor{0}", i);
                 NewColor.Size = new System.Drawing.Size(20, 20);
                 NewColor.TabIndex = i;
                 NewColor.UseVisualStyleBackColor = false;
                 NewColor.BackColor = MainColor;
                 NewColor.Click += this.Button_Click;

                 this.Controls.Add(NewColor);
             }
             // стандартные цвета
             for (int i = 0; i < 10; i++)
             {
                 Button NewColor = new System.Windows.Forms.Button();

                 NewColor.FlatAppearance.BorderSize = 0;
                 NewColor.FlatStyle = FlatStyle.Flat;
                 // Sits just below label2 (y=175), the heading for this row.
                 NewColor.Location = new System.Drawing.Point(i * 23 + 15, 196);
                 NewColor.Name = String.Format("btnStandartColor{0}", i);
                 NewColor.Size = new System.Drawing.Size(20, 20);
                 NewColor.TabIndex = i;
                 NewColor.UseVisualStyleBackColor = false;
                 
                 NewColor.Click += this.Button_Click;
                 NewColor.BackColor = StandartColors[i];

                 this.Controls.Add(NewColor);
             }

             //оттенки цветов темы
             for (int i = 0; i < 10; i++)
             {
                 int getMainColor = _doc.DocumentTheme.ThemeColorScheme.Colors((MsoThemeColorSchemeIndex)(i+1)).RGB;
                 var R = getMainColor & 255;
                 var G = (getMainColor / 256) & 255;
                 var B = (getMainColor/ 65536) & 255;
                 
                 for (int j = 0; j < 5; j++)
                 {
                     int R2; int G2; int B2;
                     // A factor of zero or less scales each channel toward 0. A positive factor
                     // moves it toward 255 by that fraction of the remaining gap. For R=100:
                     // factor −0.25 gives 75, and factor 0.5 gives 100+155×0.5=177.5, which
                     // truncates to 177. Because factors stay within −0.9…0.9, results stay in
                     // 0–255, as FromArgb requires.
                     if (Shading[j + 1, i] <= 0)
                     {
                         R2 = (int) (R + R * Shading[j + 1, i]);
                         G2 = (int)(G + G * Shading[j + 1, i]);
                         B2 = (int)(B + B * Shading[j + 1, i]);
                     }
                     else
                     {
                         R2 = (int) (R + (255-R) * Shading[j + 1, i]);
                         G2 = (int)(G + (255 - G) * Shading[j + 1, i]);
                         B2 = (int)(B+ (255 - B) * Shading[j + 1, i]);
                     }

                     Button NewColor = new System.Windows.Forms.Button();
                     NewColor.FlatAppearance.BorderSize = 0;
                     NewColor.FlatStyle = FlatStyle.Flat;
                     // Shade rows fall at y=60, 83, 106, 129 and 152, below the theme row at y=30.
                     NewColor.Location = new System.Drawing.Point(i * 23 + 15, j * 23 +60);
                     NewColor.Name = String.Format("btnMainColorShade{0}{1}", j, i);
                     NewColor.Size = new System.Drawing.Size(20, 20);
                     NewColor.TabIndex = i;
                     NewColor.UseVisualStyleBackColor = false;
                     NewColor.Click += this.Button_Click;
                     NewColor.BackColor = System.Drawing.Color.FromArgb(R2, G2, B2);

                    this.Controls.Add(NewColor);
                     
                 }
             }

        }

        /// <summary>
        /// Serves all 70 generated swatches. The sender is always one of them, so the chosen color
        /// is simply its BackColor.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            var button = (sender as Button);
            ColorSelect = button.BackColor;
            this.Close();
        }
        // двигать форму
        private void FormThemeColors_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The negated press point inside the form is the offset from the cursor back to
                // the form's top-left corner.
                int screenXMousedown = -e.X;
                int screenYMousedown = -e.Y;
                this.mouseOffset = new System.Drawing.Point(screenXMousedown, screenYMousedown);
                this.isMouseDown = true;
            }
        }

        /// <summary>
        /// Only the form's own surface raises these events. Presses on buttons or labels do not
        /// start a drag. A move without a prior left press leaves the form where it is.
        /// </summary>
        private void FormThemeColors_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown == true)
            {
                var screenXMousemove = System.Windows.Forms.Control.MousePosition;
                // Subtracting the grab point keeps it under the cursor. For example, if the form
                // was grabbed at (40,10) and the cursor is at screen (500,300), the form moves to
                // (460,290).
                screenXMousemove.Offset(this.mouseOffset.X, this.mouseOffset.Y);
                this.Location = screenXMousemove;
            }
        }

        private void FormThemeColors_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any other button release leaves the drag flag set.
                this.isMouseDown = false;
            }
        }
    }
}
