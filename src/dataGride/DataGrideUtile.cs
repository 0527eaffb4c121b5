/*
 * Builds a paged table inside a WinForms form: a top panel, a middle panel holding a DataGridView,
 * and an optional bottom bar with paging buttons and page-count labels. Every constructor passes
 * its arguments to updateDataGrideUtile, which creates the columns, lays out the panels and defers
 * the first load to the form's Shown event. Loading is left to the caller: responseHandler
 * receives url, urlRearParamLink and the form, and actionFormatter then receives the grid rows.
 * The paging buttons set currentPage and offset before each call, and modifyDGVData recomputes
 * countPage, which the buttons check. The paging labels and the top panel are found by control
 * name, so those names must stay as they are.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace Ixdetia.dataGride
{
    /// <summary>
    /// Owns one grid per form. The public delegate fields must be assigned before the form is first
    /// shown, because Form_Shown reads them at that point.
    /// </summary>
    class DataGrideUtile
    {
        /// <summary>
        /// Caller callbacks: TopPanel receives the panel named "TopPanel", and UpdateFrom and
        /// DeleteFrom receive the row whose ViewEdit or Delete cell was clicked.
        /// </summary>
        public delegate void TopPanel(Panel panel);
        public delegate void ResponseHandler(String url, String urlRearParamLink, Form form);
        public delegate void ActionFormatter(DataGridViewRowCollection dataGridViewRow);
        public delegate void UpdateFrom(DataGridViewRow dataGridViewRow);
        public delegate void DeleteFrom(DataGridViewRow dataGridViewRow);

        private Form form;
        public DataGridView dataGV;
        public UpdateFrom updateFrom;
        public DeleteFrom deleteFrom;
        public TopPanel topPanel;
        public ResponseHandler responseHandler;
        public ActionFormatter actionFormatter;

        /// <summary>
        /// Passed unchanged to responseHandler on every load.
        /// </summary>
        private String url = "";
        //url后参数变化
        public String urlRearParamLink = "";
        /// <summary>
        /// Page size. A constructor that passes 0 keeps this default of 10.
        /// </summary>
        public int limit = 10;
        /// <summary>
        /// Zero-based index of the first row on the current page, equal to currentPage * limit.
        /// Only the paging buttons change it.
        /// </summary>
        public int offset = 0;
        /// <summary>
        /// Total row count as last passed to modifyDGVData.
        /// </summary>
        public int total = 0;
        /// <summary>
        /// Zero-based. The label shows it plus one.
        /// </summary>
        public int currentPage = 0;
        /// <summary>
        /// Computed in modifyDGVData. The last and next buttons compare currentPage against
        /// countPage - 1.
        /// </summary>
        public int countPage = 0;
        public Color color = Color.White;
        /// <summary>
        /// Height of the top panel. The fill panel starts directly below it.
        /// </summary>
        public int topPanelHigh = 100;
        /// <summary>
        /// When false, no bottom bar is built and modifyDGVData skips the label lookups, which
        /// would find nothing.
        /// </summary>
        bool showPagePanel = true;
        /// <summary>
        /// Its parity records whether the next header click on the tick-box column ticks or clears
        /// every row.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Keeps limit 10, shows the paging bar and adds the tick-box column.
        /// </summary>
        public DataGrideUtile(Form form, Dictionary<String, String[]> columns, String url, String urlRearParamLink)
        {
            updateDataGrideUtile(form, columns, url, urlRearParamLink, 0, true, true, topPanelHigh, color);
        }
        public DataGrideUtile(Form form, Dictionary<String, String[]> columns, Boolean addCheckBox, String url, String urlRearParamLink, int topPanelHigh, Color color)
        {
            updateDataGrideUtile(form, columns, url, urlRearParamLink, 0, true, addCheckBox, topPanelHigh, color);
        }
        public DataGrideUtile(Form form, Dictionary<String, String[]> columns, Boolean addCheckBox, String url, String urlRearParamLink, int limit, int topPanelHigh, Color color)
        {
            updateDataGrideUtile(form, columns, url, urlRearParamLink, limit, true, addCheckBox, topPanelHigh, color);
        }
        /// <summary>
        /// Passes limit 0, so the default page size of 10 stays.
        /// </summary>
        public DataGrideUtile(Form form, Dictionary<String, String[]> columns, Boolean addCheckBox, String url, String urlRearParamLink, Boolean showPagePanel, int topPanelHigh, Color color)
        {
            updateDataGrideUtile(form, columns, url, urlRearParamLink, 0, showPagePanel, addCheckBox, topPanelHigh, color);
        }
        public DataGrideUtile(Form form, Dictionary<String, String[]> columns, Boolean addCheckBox, String url, String urlRearParamLink, int limit, Boolean showPagePanel, int topPanelHigh, Color color)
        {
            updateDataGrideUtile(form, columns, url, urlRearParamLink, limit, showPagePanel, addCheckBox, topPanelHigh, color);
        }
        /// <summary>
        /// The tick-box column is added before the dictionary columns so that it is column 0.
        /// addCheckBox's width setting and dataGV_CellTopClick both rely on that position.
        /// </summary>
        private void updateDataGrideUtile(Form form, Dictionary<String, String[]> dataGrideTopText, String url, String urlRearParamLink, int limit, bool showPagePanel, Boolean addCheckBox, int topPanelHigh, Color color)
        {
            this.form = form;
            this.url = url;
            this.urlRearParamLink = urlRearParamLink;
            this.topPanelHigh = topPanelHigh;
            this.color = color;
            // 0 means "keep the default". Any other value replaces it.
            if (limit != 0)
            {
                this.limit = limit;
            }

            dataGV = new DataGridView();
            // Paired with ResumeLayout(false) below, so column and size changes do not lay out the
            // grid one by one.
            dataGV.SuspendLayout();
            dataGV.AutoGenerateColumns = false;
            if (addCheckBox)
            {
                this.addCheckBox();
            }
            modifyDGVHeader(dataGrideTopText);
            Panel fillPanel = addFillPanel();
            // The grid takes the fill panel's height, which is form.Height - 100 - topPanelHigh.
            // For example, a 600-pixel form with a 100-pixel top panel gives 400.
            dataGV.Height = fillPanel.Height;
            dataGV.Width = form.Width - 20;
            dataGV.ResumeLayout(false);
            // Wires the click, mouse and right-click handlers and applies the grid style.
            addDGV();

            fillPanel.Controls.Add(dataGV);
            form.Controls.Add(addTopPanel());
            form.Controls.Add(fillPanel);

            // No data is loaded here. The first load waits until the form is shown, so callbacks
            // assigned after construction are still used.
            form.Shown += Form_Shown;
            if (showPagePanel == true)
            {
                // Docked at the bottom, so it holds that edge however the other panels are placed.
                form.Controls.Add(addBottonPanel());
            }
            else
            {
                this.showPagePanel = false;
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            if (topPanel != null)
            {
                try
                {
                    // Searches all nested controls by name and takes the first match. A failed
                    // lookup, or an exception thrown by the callback, is shown in a message box
                    // instead of propagating.
                    Panel panel = (Panel)form.Controls.Find("TopPanel", true)[0];
                    topPanel.Invoke(panel);
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message);
                }
            }
            if (responseHandler != null)
            {
                responseHandler.Invoke(url, urlRearParamLink, form);
                // Runs only after responseHandler returns, so it sees the rows that the handler
                // loaded.
                actionFormatter.Invoke(dataGV.Rows);
            }
        }

        /// <summary>
        /// The index includes the tick-box column when one exists. For example, with it present,
        /// the first dictionary column is 1.
        /// </summary>
        public int getCellIndex(String name)
        {
            return dataGV.Columns[name].Index;
        }

        private void Form_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The local panel shadows the topPanel delegate field. Its name "TopPanel" is what
        /// Form_Shown searches for.
        /// </summary>
        public Panel addTopPanel()
        {
            //搜索面板
            Panel topPanel = new Panel();
            topPanel.BackColor = System.Drawing.Color.White;
            topPanel.Location = new System.Drawing.Point(0, 0);
            topPanel.Name = "TopPanel";
            topPanel.Size = new System.Drawing.Size(form.Width, this.topPanelHigh);
            topPanel.TabIndex = 1;
            return topPanel;
        }
        public Panel addFillPanel()
        {
            Panel fillPanel = new Panel();
            // Anchored on all four sides, so the panel grows and shrinks with the form.
            fillPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            fillPanel.BackColor = color;
            fillPanel.Location = new System.Drawing.Point(0, topPanelHigh);
            fillPanel.Name = "FillPanel";
            // Subtracts a fixed 100 pixels besides the top panel's height.
            fillPanel.Size = new System.Drawing.Size(form.Width, form.Height - 100 - topPanelHigh);
            fillPanel.TabIndex = 1;
            fillPanel.ResumeLayout(false);
            return fillPanel;
        }

        public Panel addBottonPanel()
        {
            Panel bottonPanel = new Panel();
            bottonPanel.BackColor = color;
            bottonPanel.SuspendLayout();
            bottonPanel.ResumeLayout(false);
            bottonPanel.PerformLayout();
            // With Dock set to Bottom, the panel width follows the form and the Location and width
            // below have no effect. Only the height of 51 is kept.
            bottonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            bottonPanel.Location = new System.Drawing.Point(0, 399);
            bottonPanel.Name = "BottonPanel";
            bottonPanel.Size = new System.Drawing.Size(797, 51);
            bottonPanel.TabIndex = 2;

            Button lastBtn = new Button();
            lastBtn.BackColor = Color.FromArgb(166, 159, 135);
            lastBtn.FlatAppearance.BorderSize = 0;
            lastBtn.FlatStyle = FlatStyle.Flat;
            // Anchored to the right so the four buttons stay at the right edge as the bar widens.
            // Their x positions run first 573, last 617, previous 681, next 737.
            lastBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            lastBtn.AutoSize = true;
            lastBtn.Location = new System.Drawing.Point(617, 20);
            lastBtn.Name = "lastBtn";
            lastBtn.Size = new System.Drawing.Size(29, 12);
            lastBtn.TabIndex = 9;
            lastBtn.Text = "末页";
            lastBtn.Click += lastBtn_Click;
            bottonPanel.Controls.Add(lastBtn);

            Button firstBtn = new Button();
            firstBtn.BackColor = Color.FromArgb(166, 159, 135);
            firstBtn.FlatAppearance.BorderSize = 0;
            firstBtn.FlatStyle = FlatStyle.Flat;
            firstBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            firstBtn.AutoSize = true;
            firstBtn.Location = new System.Drawing.Point(573, 20);
            firstBtn.Name = "firstBtn";
            firstBtn.Size = new System.Drawing.Size(29, 12);
            firstBtn.TabIndex = 8;
            firstBtn.Text = "首页";
            firstBtn.Click += firstBtn_Click;
            bottonPanel.Controls.Add(firstBtn);

            Button prevBtn = new Button();
            prevBtn.BackColor = Color.FromArgb(166, 159, 135);
            prevBtn.FlatAppearance.BorderSize = 0;
            prevBtn.FlatStyle = FlatStyle.Flat;
            prevBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            prevBtn.AutoSize = true;
            prevBtn.Location = new System.Drawing.Point(681, 20);
            prevBtn.Name = "prevBtn";
            prevBtn.Size = new System.Drawing.Size(41, 12);
            prevBtn.TabIndex = 7;
            prevBtn.Text = "上一页";
            prevBtn.Click += prevBtn_Click;
            bottonPanel.Controls.Add(prevBtn);

            Button nextBtn = new Button();
            nextBtn.BackColor = Color.FromArgb(166, 159, 135);
            nextBtn.FlatAppearance.BorderSize = 0;
            nextBtn.FlatStyle = FlatStyle.Flat;
            nextBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            nextBtn.AutoSize = true;
            nextBtn.Location = new System.Drawing.Point(737, 20);
            nextBtn.Name = "nextBtn";
            nextBtn.Size = new System.Drawing.Size(41, 12);
            nextBtn.TabIndex = 6;
            nextBtn.Text = "下一页";
            nextBtn.Click += nextBtn_Click;
            bottonPanel.Controls.Add(nextBtn);

            Label label9 = new Label();
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(262, 19);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(17, 12);
            label9.TabIndex = 5;
            label9.Text = "页";
            bottonPanel.Controls.Add(label9);

            // The name "pageCurrent" is looked up by modifyDGVData and firstBtn_Click. Renaming it
            // breaks those lookups.
            Label pageCurrent = new Label();
            pageCurrent.AutoSize = true;
            pageCurrent.Location = new System.Drawing.Point(203, 19);
            pageCurrent.Name = "pageCurrent";
            pageCurrent.Size = new System.Drawing.Size(11, 12);
            pageCurrent.TabIndex = 4;
            pageCurrent.Text = "0";
            bottonPanel.Controls.Add(pageCurrent);

            Label label7 = new Label();
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(156, 19);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(41, 12);
            label7.TabIndex = 3;
            label7.Text = "当前第";
            bottonPanel.Controls.Add(label7);

            Label label6 = new Label();
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(105, 19);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(17, 12);
            label6.TabIndex = 2;
            label6.Text = "页";
            bottonPanel.Controls.Add(label6);

            // The name "pageCount" is looked up by modifyDGVData. The labels read from left to
            // right by their x positions.
            Label pageCount = new Label();
            pageCount.AutoSize = true;
            pageCount.Location = new System.Drawing.Point(46, 19);
            pageCount.Name = "pageCount";
            pageCount.Size = new System.Drawing.Size(11, 12);
            pageCount.TabIndex = 1;
            pageCount.Text = "0";
            bottonPanel.Controls.Add(pageCount);

            Label label4 = new Label();
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(23, 19);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(17, 12);
            label4.TabIndex = 0;
            label4.Text = "共";
            bottonPanel.Controls.Add(label4);

            return bottonPanel;
        }

        public void addDGV()
        {
            //绑定事件
            dataGV.CellClick += new DataGridViewCellEventHandler(dataGV_CellContentClick);
            // The three CellClick handlers run in the order they are added: button-column actions,
            // an empty handler, then tick-box toggling.
            dataGV.CellClick += new DataGridViewCellEventHandler(dataGV_CellClick);
            dataGV.CellClick += new DataGridViewCellEventHandler(dataGV_CellTopClick);
            dataGV.CellMouseLeave += new DataGridViewCellEventHandler(dataGV_CellMouseLeave);
            dataGV.CellMouseEnter += new DataGridViewCellEventHandler(dataGV_CellMouseEnter);

            //设置datagridview样式
            dataGV.Location = new System.Drawing.Point(5, 0);
            dataGV.ColumnHeadersHeight = 30;
            // The grid as a whole is read-only. Tick changes are written in code by
            // dataGV_CellTopClick, not typed by the user.
            dataGV.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGV.EnableHeadersVisualStyles = false;
            dataGV.RowHeadersVisible = false;

            dataGV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGV.ReadOnly = true;
            dataGV.ColumnHeadersVisible = true;
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            Color strongColor = Color.FromArgb(178, 220, 205);

            //背景色
            columnHeaderStyle.BackColor = strongColor;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.Font = new Font("宋体", 16);
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.SelectionBackColor = Color.White;
            columnHeaderStyle.SelectionForeColor = Color.White;
            dataGV.ColumnHeadersDefaultCellStyle = columnHeaderStyle;

            // Fill spreads the columns over the grid's width. The button columns override this
            // with AllCells.
            dataGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGV.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGV.AllowUserToAddRows = false;
            dataGV.AllowUserToDeleteRows = false;
            dataGV.AllowUserToResizeColumns = true;
            dataGV.AllowUserToResizeRows = false;

            //添加右键事件
            dataGV.CellMouseDown += new DataGridViewCellMouseEventHandler(((object sender, DataGridViewCellMouseEventArgs e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Header-row clicks (row -1) get no menu.
                    if (e.RowIndex < 0)
                    {
                        return;
                    }
                    // Right-clicking a row outside the current selection replaces the selection
                    // with that row. Right-clicking inside a multi-row selection keeps the
                    // selection.
                    if (!dataGV.Rows[e.RowIndex].Selected)
                    {
                        this.dataGV.ClearSelection();
                        this.dataGV.Rows[e.RowIndex].Selected = true;
                    }
                    // The current cell moves only when exactly one row is selected.
                    if (this.dataGV.SelectedRows.Count == 1)
                    {
                        this.dataGV.CurrentCell = this.dataGV.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                    // Control.MousePosition is in screen coordinates. It is converted to grid
                    // coordinates because Show is given the grid as its reference control.
                    Point MousePosition = dataGV.PointToClient(Control.MousePosition);
                    ContextMenuStrip CMS = new ContextMenuStrip();
                    // Each right click builds a new menu, so it is disposed once it has closed and
                    // its item's click has run.
                    CMS.Closed += delegate { dataGV.BeginInvoke((MethodInvoker)CMS.Dispose); };

                    CMS.Items.Add("复制单元格", null, (object obj, EventArgs ea) =>
                    {
                        // The lambda captures the right-click's e, so it copies the cell that was
                        // right-clicked. Concatenating with "" turns a null value into an empty
                        // string.
                        Clipboard.SetDataObject(dataGV.Rows[e.RowIndex].Cells[e.ColumnIndex].Value + "");
                    });
                    CMS.Show(dataGV, MousePosition);

                }

            }));

            dataGV.BackgroundColor = Color.White;

            dataGV.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dataGV.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }
        /// <summary>
        /// Named and bound as "select". dataGV_CellTopClick acts only when column 0 has that
        /// DataPropertyName.
        /// </summary>
        public void addCheckBox()
        {
            DataGridViewCheckBoxColumn sel = new DataGridViewCheckBoxColumn();
            sel.HeaderText = "全选";
            sel.Name = "select";
            sel.DataPropertyName = "select";
            sel.ReadOnly = false;
            dataGV.Columns.Add(sel);
            // Width 80 lands on this column only because it is added before any other column.
            dataGV.Columns[0].Width = 80;
        }
        public void dataGV_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row events are ignored. Other rows get no handling either.
            if (e.RowIndex < 0)
                return;

        }
        public void dataGV_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

        }

        /// <summary>
        /// For each entry, the key becomes both the column Name and DataPropertyName, Value[0]
        /// becomes the header text, and Value[1] is parsed with Boolean.Parse for visibility. A bad
        /// or missing Value[1] is reported in a message box, and the column is still added.
        /// </summary>
        public void modifyDGVHeader(DataGridView dgv, Dictionary<String, String[]> dictionary)
        {
            foreach (KeyValuePair<String, String[]> keyValue in dictionary)
            {
                DataGridViewTextBoxColumn dgvtbcolumn = new DataGridViewTextBoxColumn();
                dgvtbcolumn.HeaderText = keyValue.Value[0];
                try
                {
                    dgvtbcolumn.Visible = Boolean.Parse(keyValue.Value[1]);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(keyValue.Value[0] + "属性:" + e.Message);
                }
                dgvtbcolumn.Name = keyValue.Key;
                dgvtbcolumn.DataPropertyName = keyValue.Key;
                dgv.Columns.Add(dgvtbcolumn);

            }
        }
        /// <summary>
        /// Same rules as the overload above, applied to this grid. Because Name equals
        /// DataPropertyName, modifyDGVData can write cells by key.
        /// </summary>
        public void modifyDGVHeader(Dictionary<String, String[]> dictionary)
        {
            foreach (KeyValuePair<String, String[]> keyValue in dictionary)
            {
                DataGridViewTextBoxColumn dgvtbcolumn = new DataGridViewTextBoxColumn();
                dgvtbcolumn.HeaderText = keyValue.Value[0];
                try
                {
                    dgvtbcolumn.Visible = Boolean.Parse(keyValue.Value[1]);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(keyValue.Value[0] + "属性:" + e.Message);
                }
                dgvtbcolumn.Name = keyValue.Key;
                dgvtbcolumn.DataPropertyName = keyValue.Key;
                dataGV.Columns.Add(dgvtbcolumn);

            }
        }


        /// <summary>
        /// Fills rows by position. The cell count for every row is taken from rows[0], and each row
        /// is set to 30 pixels high.
        /// </summary>
        public void modifyDGVRow(DataGridView dgv, String[][] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                dataGV.Rows.Add(new DataGridViewRow());//增加行数
                dataGV.Rows[i].Height = 30;//增行行数高度
                for (int j = 0; j < rows[0].Length; j++)
                {
                    dataGV.Rows[i].Cells[j].Value = rows[i][j];
                }

            }
        }
        public void modifyDGVData(List<Dictionary<String, String>> list, int total)
        {
            // For a bound grid, the DataTable's rows are cleared and the table is rebound. For an
            // unbound grid, the rows are cleared directly.
            if (dataGV.DataSource != null)
            {
                DataTable dataTable = (DataTable)dataGV.DataSource;
                dataTable.Rows.Clear();
                dataGV.DataSource = dataTable;
            }
            else
            {
                if (dataGV.Rows.Count > 0)
                {
                    dataGV.Rows.Clear();
                }
            }

            this.total = total;
            // Converting to double avoids integer-division truncation. For example, total 23 with
            // limit 10 gives ceil(2.3) = 3, and total 0 gives 0.
            this.countPage = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(this.total) / Convert.ToDouble(this.limit)));

            // Creates all rows for the page in one step before their cells are filled.
            dataGV.RowCount = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                dataGV.Rows[i].Height = 30;
                foreach (KeyValuePair<String, String> keyValue in list[i])
                {
                    for (int j = 0; j < dataGV.Columns.Count; j++)
                    {
                        // A key is written only when some column is bound to it, so keys without a
                        // column are skipped. The write then indexes the cell by column name,
                        // which matches because modifyDGVHeader gives each column the same Name
                        // and DataPropertyName.
                        if (dataGV.Columns[j].DataPropertyName.Equals(keyValue.Key))
                        {
                            dataGV.Rows[i].Cells[keyValue.Key].Value = keyValue.Value;
                        }
                    }
                }
            }
            if (showPagePanel)
            {
                Label pageCount = (Label)form.Controls.Find("pageCount", true)[0];
                pageCount.Text = this.countPage + "";
                Label pageCurrent = (Label)form.Controls.Find("pageCurrent", true)[0];
                // Shows the page one-based. For example, currentPage 2 displays "3".
                pageCurrent.Text = ((this.currentPage) + 1) + "";
            }
        }

        /// <summary>
        /// Appends a button column whose every cell shows the same text. Its Name "ViewEdit" is
        /// what dataGV_CellContentClick matches to call updateFrom.
        /// </summary>
        public void addDGVModifyButton()
        {
            DataGridViewButtonColumn button = new DataGridViewButtonColumn();
            button.Name = "ViewEdit";
            button.UseColumnTextForButtonValue = true;
            button.Text = "查看/编辑";
            button.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            button.FlatStyle = FlatStyle.Standard;
            button.CellTemplate.Style.BackColor = Color.Lavender;
            button.HeaderText = "";
            dataGV.Columns.Insert(dataGV.ColumnCount, button);//在某一列添加

        }

        /// <summary>
        /// Its Name "Delete" is what dataGV_CellContentClick matches to call deleteFrom.
        /// </summary>
        public void addDGVDelButton()
        {
            DataGridViewButtonColumn button = new DataGridViewButtonColumn();
            button.Name = "Delete";
            button.UseColumnTextForButtonValue = true;
            button.Text = "删除";
            button.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            button.FlatStyle = FlatStyle.Standard;
            button.CellTemplate.Style.BackColor = Color.Lavender;
            button.HeaderText = "";
            dataGV.Columns.Insert(dataGV.ColumnCount, button);
        }
        /// <summary>
        /// 操作按钮跨列自定义画列名
        /// </summary>
        private void dataGV_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //合并的列数  
            int colspan = 2;
            //画背景表格  
            if (e.ColumnIndex == colspan + 2 && e.RowIndex == -1)
            {
                //首先确定画图的背景矩形区域  
                Rectangle newRect = new Rectangle(e.CellBounds.Left - this.dataGV.Columns[e.ColumnIndex - 1].Width, e.CellBounds.Top, e.CellBounds.Width + this.dataGV.Columns[e.ColumnIndex - 1].Width, e.CellBounds.Height);

                //画背景  
                e.Graphics.FillRectangle(Brushes.Lavender, newRect);
                //给背景画边框  
                Pen gridLinePen = new Pen(this.dataGV.BackgroundColor, 1);
                gridLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                // Draws the bottom and right borders one pixel inside the widened rectangle, in
                // the grid's background color. The rectangle spans the header of column colspan +
                // 2 plus the column to its left.
                e.Graphics.DrawLine(gridLinePen, newRect.X, newRect.Y + newRect.Height - 1, newRect.X + newRect.Width, newRect.Y + newRect.Height - 1);
                e.Graphics.DrawLine(gridLinePen, newRect.X + newRect.Width - 1, newRect.Y, newRect.X + newRect.Width - 1, newRect.Y + newRect.Height);
                //画合并后的列名，居中写这列名  
                SizeF pSize = e.Graphics.MeasureString("操作", this.dataGV.Font);
                e.Graphics.DrawString("操作", this.dataGV.Font, Brushes.Black, newRect.X + (newRect.Width - pSize.Width) / 2, newRect.Y + (newRect.Height - pSize.Height) / 2);

                // Marks the header cell as painted so the default header is not drawn over it.
                e.Handled = true;
            }
        }


        public void dataGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGV_CellTopClick(object sender, DataGridViewCellEventArgs e)
        {
            //e未选中列的索引为-1
            if (e.RowIndex == -1 && e.ColumnIndex == 0)
            {
                // count alternates between 0 and 1, so each click on the tick-box column's header
                // flips between ticking and clearing every row, whatever the rows currently show.
                // A click on any other header matches no row in the loop below and changes nothing.
                if (count % 2 == 0)
                {
                    count++;
                    for (int i = 0; i < dataGV.RowCount; i++)
                    {
                        // Commits any pending edit before each value is overwritten.
                        dataGV.EndEdit();   //确认数据更改
                        if (dataGV.Columns[0].DataPropertyName.Equals("select"))
                        {
                            // Stores the text "true". The tick-box cell converts it when
                            // displaying.
                            dataGV.Rows[i].Cells[0].Value = "true";
                            dataGV.Rows[i].Selected = true;//设置行变蓝
                        }
                    }
                }
                else
                {
                    count--;
                    for (int i = 0; i < dataGV.RowCount; i++)
                    {
                        dataGV.EndEdit();   //确认数据更改
                        if (dataGV.Columns[0].DataPropertyName.Equals("select"))
                        {
                            dataGV.Rows[i].Cells[0].Value = "false";
                            dataGV.Rows[i].Selected = false;
                        }
                    }
                }

                return;
            }
            // The check looks only at the row, so a click on any cell of a row toggles that row's
            // tick, not just a click on the tick-box cell.
            for (int i = 0; i < dataGV.Rows.Count; i++)
            {
                if (i == e.RowIndex && dataGV.Columns[0].DataPropertyName.Equals("select"))
                {
                    // EditedFormattedValue is read rather than Value so the state in the editor,
                    // not yet committed, decides the toggle. It may be the "true"/"false" text
                    // that this class writes, so it is converted rather than cast.
                    if (Convert.ToBoolean(dataGV.Rows[e.RowIndex].Cells[0].EditedFormattedValue) == true)
                    {
                        dataGV.Rows[i].Cells[0].Value = "false";
                    }
                    else
                    {
                        dataGV.Rows[i].Cells[0].Value = "true";
                    }

                    // Commits the new value so the next click reads it.
                    dataGV.EndEdit();   //确认数据更改

                }
            }
        }

        /// <summary>
        /// Subscribed to CellClick, not CellContentClick, so a click anywhere in a button cell
        /// triggers the action. Header clicks are ignored.
        /// </summary>
        private void dataGV_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (dataGV.Columns[e.ColumnIndex].Name == "ViewEdit")
            {
                DataGridViewRow dataGridViewRow = dataGV.Rows[e.RowIndex];
                this.updateFrom(dataGridViewRow);//委托form表单处理修改请求
            }
            if (dataGV.Columns[e.ColumnIndex].Name == "Delete")
            {
                DataGridViewRow dataGridViewRow = dataGV.Rows[e.RowIndex];
                this.deleteFrom(dataGridViewRow);
            }
        }
        private void firstBtn_Click(object sender, EventArgs e)
        {
            if (currentPage == 0)
            {
                MessageBox.Show("已是首页");
                return;
            }
            if (responseHandler != null)
            {
                // Page state is reset before responseHandler runs, so the handler reads offset 0.
                offset = 0;
                currentPage = 0;
                Label pageCurrent = (Label)form.Controls.Find("pageCurrent", true)[0];
                // The label counts pages from 1, as modifyDGVData writes it.
                pageCurrent.Text = (currentPage + 1) + "";
                responseHandler.Invoke(url, urlRearParamLink, form);
                actionFormatter.Invoke(dataGV.Rows);
            }
        }
        private void lastBtn_Click(object sender, EventArgs e)
        {
            // With countPage 0 (no rows), lastPage is -1, below currentPage 0: an empty list is
            // its own last page.
            int lastPage = countPage - 1;
            // Also covers already being on the last page. For example, countPage 3 gives lastPage
            // 2, and currentPage 2 stops here.
            if (lastPage <= currentPage)
            {
                MessageBox.Show("已是末页");
                return;
            }

            if (responseHandler != null)
            {
                // For example, lastPage 2 with limit 10 gives offset 20.
                offset = lastPage * limit;
                this.currentPage = lastPage;
                responseHandler.Invoke(url, urlRearParamLink, form);
                actionFormatter.Invoke(dataGV.Rows);
            }
        }
        private void prevBtn_Click(object sender, EventArgs e)
        {
            if (currentPage == 0)
            {
                MessageBox.Show("已是第一页");
                return;
            }
            if (responseHandler != null)
            {
                // Page state changes before the handler runs. For example, currentPage 2 with
                // limit 10 becomes page 1 with offset 10.
                currentPage--;
                this.offset = currentPage * limit;
                responseHandler.Invoke(url, urlRearParamLink, form);
                actionFormatter.Invoke(dataGV.Rows);
            }
        }
        private void nextBtn_Click(object sender, EventArgs e)
        {
            // When countPage is 0 this compares against -1, so an empty list is the last page too.
            if (currentPage >= countPage - 1)
            {
                MessageBox.Show("已是最后一页");
                return;
            }
            // Without a handler the click does nothing, and currentPage and offset stay as they
            // were.
            if (responseHandler != null)
            {
                currentPage++;
                // For example, from page 0 with limit 10 this gives page 1 with offset 10. The
                // bound check uses the countPage from the last modifyDGVData call.
                this.offset = currentPage * limit;
                responseHandler.Invoke(url, urlRearParamLink, form);
                actionFormatter.Invoke(dataGV.Rows);
            }
        }
        /// <summary>
        /// Reloads with offset and currentPage unchanged, so the same page is fetched again.
        /// </summary>
        public void refresh()
        {
            if (responseHandler != null)
            {
                responseHandler.Invoke(url, urlRearParamLink, form);
                actionFormatter.Invoke(dataGV.Rows);
            }
        }
    }

}
