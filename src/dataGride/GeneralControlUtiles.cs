/*
 * Factories build preconfigured WinForms controls: a group box around one control,
 * label-and-control pairs in a two-pane SplitContainer, flat white-text buttons, and a collapsible
 * section with a header bar. Each call creates new controls and returns them unattached, so the
 * caller must add the result to a parent. The label-pair overloads share one layout: a coloured
 * label fills the left pane, a 1-pixel splitter follows, and the given control sits in the right
 * pane. getLabelPanelTextBox builds a borderless text box and passes it through the bordered
 * overload. getSSK takes the caller's content panel and reparents it into the section it builds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdetia.dataGride
{
    class GeneralControlUtiles
    {
        /**
         * 获取分组控件
         */
        public static GroupBox getGroupBox(DockStyle dock,Size size,String Name,String Text, Control control)
        {
            // The 12 pt 宋体 font uses GDI character set 134, the Windows GB2312 set, as every font
            // in this class does.
            GroupBox groupBox = new GroupBox();
            
            groupBox.Dock = dock;
            // Location matters only when dock is DockStyle.None. Any other dock style lets the
            // parent place and size the box, overriding this point and size.
            groupBox.Location = new Point(0, 0);
            groupBox.Name = Name;
            groupBox.Size = size;
            groupBox.TabIndex = 0;
            groupBox.TabStop = false;
            groupBox.Text = Text;
            groupBox.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // Adding control here makes the group box its parent and removes it from any container
            // it was in before.
            groupBox.Controls.Add(control);
            return groupBox;

        }

        /**
         * 获取分组内容容器
         */

        public static SplitContainer getLabelPanel(Point point, String Name, String Text, Control control)
        {
            // The layout is fixed: a 212 by 29 container whose left pane, 66 wide, holds the
            // label. Its right pane is 212 - 66 - 1 = 145 wide after the 1-pixel splitter and
            // holds control.
            SplitContainer splitContainer1 = new SplitContainer();
            Label label = new Label();
            label.BackColor = System.Drawing.Color.FromArgb(0, 153, 203);
            label.Dock = System.Windows.Forms.DockStyle.Fill;
            label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.White;
            label.Location = new System.Drawing.Point(0, 0);
            // Name goes to the label, not to the returned container.
            label.Name = Name;
            label.Size = new System.Drawing.Size(66, 29);
            label.TabIndex = 1;
            label.Text = Text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            splitContainer1.Panel1.Controls.Add(label);
            splitContainer1.Location = point;
            splitContainer1.Size = new System.Drawing.Size(212, 29);
            splitContainer1.SplitterDistance = 66;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 5;
            // control is not docked, so its own Location and Size decide where it sits in the
            // right pane.
            splitContainer1.Panel2.Controls.Add(control);
            return splitContainer1;

        }

        /**
        * 获取分组内容容器
        */

        public static SplitContainer getLabelPanel(Point point,Size size, String Name, String Text, Control control,bool showFixedSingle)
        {
            // The layout scales from size: the container is three label widths wide, with the
            // splitter one label width in. For size 80 by 30, the container is 240 by 30, the
            // label pane 80 wide and the right pane 240 - 80 - 1 = 159 wide.
            SplitContainer splitContainer1 = new SplitContainer();
            Label label = new Label();
            label.BackColor = System.Drawing.Color.FromArgb(0, 153, 203);
            label.Dock = System.Windows.Forms.DockStyle.Fill;
            label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.White;
            // The label's Location and Size are overridden by its Fill dock, which makes it cover
            // the left pane.
            label.Location = point;
            label.Name = Name;
            label.Size = new System.Drawing.Size(size.Width, size.Height);
            label.TabIndex = 1;
            label.Text = Text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            splitContainer1.Panel1.Controls.Add(label);
            splitContainer1.Location = point;
            splitContainer1.Size = new Size(size.Width * 3, size.Height);
            splitContainer1.SplitterDistance = size.Width;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 5;
            // control is wrapped in a panel that fills the right pane, so the frame covers the
            // whole pane when showFixedSingle is true. control keeps its own position inside that
            // panel.
            Panel panelBorder = new System.Windows.Forms.Panel();
            if (showFixedSingle)
            {
                panelBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            panelBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            panelBorder.Controls.Add(control);
            splitContainer1.Panel2.Controls.Add(panelBorder);
            return splitContainer1;
        }

        /**
        * 获取分组内容容器
        */

        public static SplitContainer getLabelPanelTextBox(Point point, Size size, String Name, String Text)
        {
            // The text box goes through the bordered overload, so it ends up inside a FixedSingle
            // frame that fills the right pane.
            TextBox textBoxInfo = new TextBox();
            textBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // For size.Width 80 this gives 80 / 2 - 10 = 30. The width is set before the handler
            // below is attached, so this first width does not trigger a font change.
            textBoxInfo.Width = size.Width/2 - 10;
            textBoxInfo.SizeChanged += (sender, e) =>
            {
                // The font size follows the width by integer division: a 30-wide box gets 3 pt and
                // a 200-wide box gets 20 pt. A width under 10 yields 0, which the Font constructor
                // rejects with an ArgumentException.
                textBoxInfo.Font = new System.Drawing.Font("宋体", textBoxInfo.Width / 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            };
            return getLabelPanel(point, size, Name, Text, textBoxInfo, true);

        }

        /**
         * 获取分组内容容器
         */
        public static SplitContainer getLabelPanel(Point point, Size size, Color color, String Name, String Text, Control control)
        {
            // This has the same layout as the bordered overload, but the label colour comes from
            // the caller and control goes straight into the right pane with no frame panel.
            SplitContainer splitContainer1 = new SplitContainer();
            Label label = new Label();
            label.BackColor = color;
            label.Dock = System.Windows.Forms.DockStyle.Fill;
            label.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label.ForeColor = System.Drawing.Color.White;
            label.Location = point;
            label.Name = Name;
            label.Size = new System.Drawing.Size(size.Width,size.Height);
            label.TabIndex = 1;
            label.Text = Text;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            splitContainer1.Panel1.Controls.Add(label);
            splitContainer1.Location = point;
            splitContainer1.Size = new Size(size.Width*3, size.Height);
            splitContainer1.SplitterDistance = size.Width;
            splitContainer1.SplitterWidth = 1;
            splitContainer1.TabIndex = 5;
            splitContainer1.Panel2.Controls.Add(control);
            return splitContainer1;

        }

        /**
         * 获取查询按钮
         * 
         * 
         */

        public static Button getQueryButton(Point point,Size size)
        {

            // The result is a flat button with white text and the caption 查询. No click handler is
            // attached, so the caller must wire one.
            Button button = new System.Windows.Forms.Button();

            button.BackColor = System.Drawing.Color.FromArgb(0, 153, 203);
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.ForeColor = System.Drawing.Color.White;
            // Every button from this overload gets the same Name, so a lookup by name in one
            // container cannot tell two of them apart.
            button.Name = "QueryButton";
            button.Size = size;
            button.Location = point;
            button.TabIndex = 0;
            button.Text = "查询";
            // With UseVisualStyleBackColor false, the BackColor set above is painted instead of
            // the visual-style background.
            button.UseVisualStyleBackColor = false;
            return button;
    
         }
        /**
	     * 获取查询按钮
	     * 
	     * 
	     */
        public static Button getQueryButton(String Name, Point point, Color color, Size size)
        {

            // This matches the first overload, but takes the caller's name and background colour.
            Button button = new System.Windows.Forms.Button();

            button.BackColor = color;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.ForeColor = System.Drawing.Color.White;
            button.Location = point;
            button.Name = Name;
            button.Size = size;
            button.TabIndex = 0;
            button.Text = "查询";

            button.UseVisualStyleBackColor = false;
            return button;

        }

        /**
	    * 获取自定义按钮
	    * 
	    * 
	    */
        public static Button getCustomyButton(String Name,String Text, Point point, Color color, Size size)
        {

            // This is built as getQueryButton is, with a caller-chosen caption as well as name and
            // colour.
            Button button = new System.Windows.Forms.Button();

            button.BackColor = color;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.ForeColor = System.Drawing.Color.White;
            button.Location = point;
            button.Name = Name;
            button.Size = size;
            button.TabIndex = 0;
            button.Text = Text;

            button.UseVisualStyleBackColor = false;
            return button;

        }

        /**
       * 获取页面数据
       */
        public static Panel getSSK(Point point, Size size, String topText, Panel panel1)
        {
            // The section is built from panels. panel5, at point and of the given size, is the
            // outer frame. panel2 is a 22-high header bar holding the title label1 in panel3 and
            // the toggle label2 in panel4 at x 150. The caller's panel1 is the body. panel1 is
            // reparented into panel5, and its Anchor, colour, border, location, Name, size and
            // TabIndex are replaced.
            Panel panel2 = new System.Windows.Forms.Panel();

            Panel panel3 = new System.Windows.Forms.Panel();
            Panel panel4 = new System.Windows.Forms.Panel();

            Label label1 = new System.Windows.Forms.Label();
            Label label2 = new System.Windows.Forms.Label();
            Panel panel5 = new System.Windows.Forms.Panel();
            // Layout is suspended on the new panels while their properties and children are set,
            // and resumed at the end.
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();

            // 
            // panel1
            // 
            panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            panel1.BackColor = System.Drawing.Color.White;
            // AutoSize lets panel1 grow past the size set below to fit its content.
            panel1.AutoSize = true;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // Inside panel5, which itself stands at point.
            panel1.Location = new System.Drawing.Point(0, 9);
            panel1.Name = "panel1";
            // For size 600 by 300, the body is 600 by 280.
            panel1.Size = new System.Drawing.Size(size.Width, size.Height-20);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            panel2.BackColor = System.Drawing.SystemColors.Menu;
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel3);
            // The header spans y 6 to 28 and overlaps the top of panel1, which starts at y 9.
            // panel2 is added to panel5 first, so it is drawn in front where the two overlap.
            panel2.Location = new System.Drawing.Point(0, 6);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(size.Width, 22);
            panel2.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Controls.Add(label1);
            panel3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            panel3.Location = new System.Drawing.Point(0, 0);
            panel3.Name = "panel3";

            panel3.TabIndex = 0;
            // 
            // panel4
            // 
            panel4.Controls.Add(label2);
            panel4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            // The toggle sits 150 in from the header's left edge. label2 has no Location set, so
            // it stays at this panel's top-left corner.
            panel4.Location = new System.Drawing.Point(150, 0);
            panel4.Name = "panel4";

            panel4.TabIndex = 1;
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(10, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(96, 22);
            label1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            label1.TabIndex = 0;
            label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label1.Text = topText;
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            label2.Name = "label2";
            label2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            label2.Size = new System.Drawing.Size(50, 22);
            label2.TabIndex = 0;
            // panel1 is shown at first, so the sign offers to fold it.
            label2.Text = "  -";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // This local is captured by the click handler below and holds the shown state for this
            // one section. Each call to getSSK gets its own copy.
            bool panel1Shown = true;
            // Hiding panel1 leaves panel5 at its full size: only the body disappears, and the
            // header stays.
            label2.Click += (sender, e) =>
            {
                if (panel1Shown)
                {
                    label2.Text = "  +";
                    panel1.Hide();
                    panel1Shown = false;
                }
                else
                {
                    label2.Text = "  -";
                    panel1.Show();
                    panel1Shown = true;
                }
               
            };
            // 
            // panel5
            // 
            panel5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            // Margin takes effect only when panel5 is placed in a layout container that honours
            // margins, such as a FlowLayoutPanel or TableLayoutPanel.
            panel5.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
            // Sized before panel1 and panel2 join it, so their anchors keep the widths set above.
            panel5.Size = size;
            panel5.Controls.Add(panel2);
            panel5.Controls.Add(panel1);
            panel5.Location = point;
            panel5.Name = "panel5";

            panel5.TabIndex = 1;
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel5.ResumeLayout(false);
            // The caller must add the returned panel5 to a parent for the section to appear.
            return panel5;
        }
    }
}
