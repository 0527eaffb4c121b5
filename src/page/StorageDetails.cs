/*
 * Shows one inbound stock record in three parts: a header of labels filled from the row clicked in
 * the list, links that download and display the record's images, and a paged grid of the record's
 * item lines fetched by its id. The constructor stores the row and id and attaches the Load and
 * SizeChanged handlers. Load calls table, which builds a DataGrideUtile and hooks in the header
 * panel, a response handler and a formatter. The header reads the row strictly by cell position,
 * so it depends on the column order that the list form builds. asc is prepared once the header
 * exists and is then used on every resize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Ixdetia.page;
using Newtonsoft.Json;

using Ixdetia.dataGride;
using Ixdetia.common;
using Ixdetia.constant;

namespace Ixdetia.page
{
    public partial class StorageDetails : Form
    {
        /// <summary>
        /// The list row as it was when clicked, after the list's formatter had already turned the
        /// document type and audit state into text.
        /// </summary>
        private DataGridViewRow data;
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// Sent to the server as putin_storageId to select this record's item lines.
        /// </summary>
        private string OrderId="";
        /// <summary>
        /// The handlers are attached after InitializeComponent, so the header and grid are built
        /// only when the form loads.
        /// </summary>
        public StorageDetails(string OrderId,DataGridViewRow dataGridViewRow)
        {
            this.data = dataGridViewRow;
            this.OrderId = OrderId;
            InitializeComponent();
            this.Load += StorageDetails_Load;
            this.SizeChanged += new System.EventHandler(this.StorageDetails_SizeChanged);
            BackColor = Color.White;
        }
        /// <summary>
        /// Builds the whole form on each load: the header labels from data, the image links, and
        /// the item grid with its fetching and formatting.
        /// </summary>
        private void table()
        {
            //顶部控件
            Label label0 = new Label();
            // The labels are created here but are laid out and filled only inside the topPanel
            // handler, which captures them.
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label5 = new Label();
            Label label6 = new Label();
            Label label7 = new Label();
            Label label8 = new Label();
            Label voucher = new Label();
          
            Label total_prices = new Label();
            Label create_time = new Label();
            Label isverify = new Label();
            Label verifier = new Label();
            Label indent = new Label();
            Label stores = new Label();
            Label employees = new Label();
           
            // Item line columns. model holds a code that the formatter below turns into text.
            Dictionary<string, string[]> heads = new Dictionary<string, string[]> {
                { "index", new string[]{"序号","true" } },
                { "id", new string[]{ "id","false"} },
                { "barcode", new string[]{"商品条码","true"} },
                { "commodity", new string[]{ "商品名称","true"} },
                { "supplier", new string[]{"供应商","true" } },
                { "unit", new string[]{ "单位", "true"} },
                { "num", new string[]{ "数量", "true"} },
                { "purchase_price", new string[]{ "进价", "true"} },
                { "item_price", new string[]{"金额","true" } },
                { "specifications", new string[]{ "规格", "true"} },
                { "model", new string[]{ "商品模式", "true"} }
            };

            // No control in this form edits strCommon, so it stays empty and the trailing link
            // filters only by this record's id.
            DataGrideUtile ndgv
                = new DataGrideUtile(
                    this,
                    heads,
                    false,
                    "/storage/queryDetail",
                    "&putin_storageId="+OrderId+"&strCommon=",
                    150,
                    Color.White
                    );
            // Lays the header out as a fixed grid. Captions sit at x 16, 183, 399 and 582, and
            // values at x 75 (85 for the order number), 270, 470 and 655, in rows at y 10, 40 and
            // 70.
            ndgv.topPanel += delegate (Panel panel)
            {
                Panel PanelDJ = new Panel();
                PanelDJ.Dock = DockStyle.Fill;
               
                label0.AutoSize = true;
                label0.Location = new System.Drawing.Point(16, 10);
                label0.Name = "label0";
                label0.Size = new System.Drawing.Size(53, 12);
                label0.TabIndex = 0;
                label0.Text = "入库单号：";
                label1.AutoSize = true;
                label1.Location = new System.Drawing.Point(16, 40);
                label1.Name = "label1";
                label1.Size = new System.Drawing.Size(53, 12);
                label1.TabIndex = 0;
                label1.Text = "门店：";

                label2.AutoSize = true;
                label2.Location = new System.Drawing.Point(183, 40);
                label2.Name = "label2";
                label2.Size = new System.Drawing.Size(71, 12);
                label2.TabIndex = 1;
                label2.Text = "入库人员:";
                label3.AutoSize = true;
                label3.Location = new System.Drawing.Point(399, 40);
                label3.Name = "label3";
                label3.Size = new System.Drawing.Size(65, 12);
                label3.TabIndex = 2;
                label3.Text = "单据类型：";
                label4.AutoSize = true;
                label4.Location = new System.Drawing.Point(582, 40);
                label4.Name = "label4";
                label4.Size = new System.Drawing.Size(65, 12);
                label4.TabIndex = 3;
                label4.Text = "总金额：";
                label5.AutoSize = true;
                label5.Location = new System.Drawing.Point(16, 70);
                label5.Name = "label5";
                label5.Size = new System.Drawing.Size(53, 12);
                label5.TabIndex = 4;
                label5.Text = "图片：";
                label6.AutoSize = true;
                label6.Location = new System.Drawing.Point(183, 70);
                label6.Name = "label6";
                label6.Size = new System.Drawing.Size(77, 12);
                label6.TabIndex = 5;
                label6.Text = "审核状态：";
                label7.AutoSize = true;
                label7.Location = new System.Drawing.Point(399, 70);
                label7.Name = "label7";
                label7.Size = new System.Drawing.Size(65, 12);
                label7.TabIndex = 6;
                label7.Text = "审核人：";
                label8.AutoSize = true;
                label8.Location = new System.Drawing.Point(582, 70);
                label8.Name = "label8";
                label8.Size = new System.Drawing.Size(65, 12);
                label8.TabIndex = 6;
                label8.Text = "入库时间：";
             
                indent.AutoSize = true;
                indent.Cursor = Cursors.Default;
                indent.Location = new System.Drawing.Point(85, 10);
                indent.Name = "indent";
                indent.Size = new System.Drawing.Size(0, 12);
                indent.TabIndex = 12;
                // Appending "" turns a null cell value into an empty label instead of throwing.
                // Every header value uses the same pattern.
                indent.Text = data.Cells[2].Value + "";

                stores.AutoSize = true;
                stores.Cursor = Cursors.Default;
                stores.Location = new System.Drawing.Point(75, 40);
                stores.Name = "stores";
                stores.Size = new System.Drawing.Size(0, 12);
                stores.TabIndex = 12;
                // Cell 10 is the store column, which the list keeps hidden but still carries.
                stores.Text = data.Cells[10].Value + "";
             
                employees.AutoSize = true;
                employees.Cursor = Cursors.Default;
                employees.Location = new System.Drawing.Point(270, 40);
                employees.Name = "employees";
                employees.Size = new System.Drawing.Size(0, 12);
                employees.TabIndex = 12;
                // Cell 4 is the staff column. Positions 2 to 7 follow the list's visible columns
                // in order.
                employees.Text = data.Cells[4].Value + "";
              
                voucher.AutoSize = true;
                voucher.Cursor = Cursors.Default;
                voucher.Location = new System.Drawing.Point(470, 40);
                voucher.Name = "voucher";
               
                voucher.Size = new System.Drawing.Size(0, 12);
                voucher.TabIndex = 12;
                // Already 收货单 or 退货单 here, because the list's formatter rewrote the cell before
                // the click.
                voucher.Text =  data.Cells[3].Value + "";
              
               
                total_prices.AutoSize = true;
                total_prices.Location = new System.Drawing.Point(655, 40);
                total_prices.Name = "total_prices";
                total_prices.Size = new System.Drawing.Size(0, 12);
                total_prices.TabIndex = 13;
                total_prices.Text =  data.Cells[5].Value + "";
               
                isverify.AutoSize = true;
                isverify.Location = new System.Drawing.Point(270, 70);
                isverify.Name = "isverify";
                isverify.Size = new System.Drawing.Size(0, 12);
                isverify.TabIndex = 15;
                // Already 已审核 or 未审核 text, for the same reason.
                isverify.Text =  data.Cells[6].Value + "";

             
                verifier.AutoSize = true;
                verifier.Location = new System.Drawing.Point(470, 70);
                verifier.Name = "verifier";
                verifier.Size = new System.Drawing.Size(0, 12);
                verifier.TabIndex = 16;
                // Cell 14 is the verifier column, which is hidden in the list.
                verifier.Text =  data.Cells[14].Value + "";

             
                create_time.AutoSize = true;
                create_time.Location = new System.Drawing.Point(655, 70);
                create_time.Name = "create_time";
                create_time.Size = new System.Drawing.Size(0, 12);
                create_time.TabIndex = 14;
                // Cell 7 is the creation time, placed in the lower-right slot next to its caption
                // at x 582.
                create_time.Text =  data.Cells[7].Value + "";

             
                PanelDJ.Controls.Add(employees);
                PanelDJ.Controls.Add(stores);
                PanelDJ.Controls.Add(indent);
                PanelDJ.Controls.Add(verifier);
                PanelDJ.Controls.Add(isverify);
                PanelDJ.Controls.Add(create_time);
                PanelDJ.Controls.Add(total_prices);
                PanelDJ.Controls.Add(voucher);
                // Value labels are added before the captions. Since every label has its own fixed
                // location, the order only sets stacking.
                PanelDJ.Controls.Add(label8);
                PanelDJ.Controls.Add(label7);
                PanelDJ.Controls.Add(label6);
                PanelDJ.Controls.Add(label5);
                PanelDJ.Controls.Add(label4);
                PanelDJ.Controls.Add(label3);
                PanelDJ.Controls.Add(label2);
                PanelDJ.Controls.Add(label1);
                PanelDJ.Controls.Add(label0);
             
                // Image field rules: empty text adds no links. Text without "@" is one URL.
                // Otherwise it is split on "@" into one link per piece, empty pieces left out.
                string imagesStr = data.Cells[9].Value + "";
                if (imagesStr.Length>0)
                {
                    if (imagesStr.IndexOf("@") < 0)
                    {
                        Label imageLink= new Label();
                        imageLink.AutoSize = true;
                        // A single image link takes the same spot as the first of several links,
                        // right after the 图片： caption.
                        imageLink.Location = new System.Drawing.Point(75, 70);
                        imageLink.Name = "images";
                        imageLink.Size = new System.Drawing.Size(0, 12);
                        imageLink.TabIndex = 17;
                        imageLink.Text = "图片1";
                        imageLink.ForeColor = System.Drawing.Color.Blue;
                        imageLink.Click += delegate (object sender, EventArgs e)
                        {
                            // The image is downloaded again on every click, synchronously on the
                            // UI thread, and the response is closed once the viewer holds its
                            // copy. Owner keeps the viewer tied to this form.
                            using (WebResponse response = WebRequest.Create(imagesStr).GetResponse())
                            {
                                ImageShow ISF = new ImageShow(Image.FromStream(response.GetResponseStream()));
                                ISF.Owner = this;
                                ISF.Show();
                            }
                        };
                        PanelDJ.Controls.Add(imageLink);
                    }else
                    {
                        // For example, "a@@b@" splits into "a" and "b", which gives the links 图片1
                        // at x 75 and 图片2 at x 125.
                        string[] sArray = imagesStr.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < sArray.Length; i++) {
                            // The URL is copied into a variable declared inside the loop, so each
                            // click handler downloads its own URL rather than a shared value.
                            string imageUrl = sArray[i];
                            Label imageLink = new Label();
                            imageLink.AutoSize = true;
                            // Each link starts 50 pixels further right, so the links stand side
                            // by side: the third one (i = 2) starts at x = 175.
                            imageLink.Location = new System.Drawing.Point(75+(50*i), 70);
                            imageLink.Name = "images";
                            imageLink.Size = new System.Drawing.Size(0, 10);
                            imageLink.TabIndex = 17;
                            imageLink.Text = "图片"+(i+1);
                            imageLink.ForeColor = System.Drawing.Color.Blue;
                            imageLink.Click += delegate (object sender, EventArgs e)
                            {
                                using (WebResponse response = WebRequest.Create(imageUrl).GetResponse())
                                {
                                    ImageShow ISF = new ImageShow(Image.FromStream(response.GetResponseStream()));
                                    ISF.Owner = this;
                                    ISF.Show();
                                }
                            };
                            PanelDJ.Controls.Add(imageLink);
                        }
                    }
                  
                }
               
                

                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "详细信息", PanelDJ));
                // Runs after the header controls are added, so they already exist when asc is
                // prepared for later SizeChanged calls.
                asc.controllInitializeSize(this);
            };

            // Unlike the list form, only the responseIoException code stops with a message. Any
            // other code, including other failures, sends rows and total to the grid.
            ndgv.responseHandler += delegate (string url, string urlRearParamLink, Form form)
            {

                string str = RequestUtiles.getReques(
                    url
                    + "?limit="
                    + ndgv.limit
                    + "&offset="
                    + ndgv.offset
                       + urlRearParamLink,
                    form
                    );

                ListOrderDetails listOrderDetails = JsonConvert.DeserializeObject<ListOrderDetails>(str);
                if (listOrderDetails.code == ResponseParam.responseIoException)
                {
                    MessageBox.Show(listOrderDetails.msg);
                    return;
                }
                ndgv.modifyDGVData(listOrderDetails.rows, listOrderDetails.total);
            };

            // Numbers the rows handed in from 1 and turns model "2" into 入驻. Any other value,
            // including null, becomes 自营.
            ndgv.actionFormatter += delegate (DataGridViewRowCollection rows)
            {
                int index = ndgv.getCellIndex("index");
                int model = ndgv.getCellIndex("model");
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Cells[index].Value = (i + 1);
                    rows[i].Cells[model].Value = "2".Equals(rows[i].Cells[model].Value + "")
                    ?"入驻"
                    :"自营";
                }
            };
        }

        /// <summary>
        /// table runs here rather than in the constructor, once the designer settings and the
        /// stored row are in place.
        /// </summary>
        private void StorageDetails_Load(object sender, EventArgs e)
        {
            table();
        }

        /// <summary>
        /// Rescales the form's controls with asc every time the form is resized.
        /// </summary>
        private void StorageDetails_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }
    }
}
