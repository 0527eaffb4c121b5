/*
 * Lists the inbound stock records of the logged-in user's store in a paged grid, lets the user
 * search them, opens one record's details, or switches to the form for adding a record. Loading
 * the form calls table, which builds a DataGrideUtile and hooks four pieces into it: a top panel
 * with the search box and buttons, a response handler that fetches and parses each page, a
 * formatter that rewrites codes into text, and a click handler on the order number. The search
 * text is read only when the query button is pressed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Ixdetia.dataGride;
using Ixdetia.common;
using Ixdetia.constant;
using Newtonsoft.Json;

namespace Ixdetia.page
{
    public partial class Storage : Form
    {

        /// <summary>
        /// Used by the query button, which calls controllInitializeSize after each refresh, and by
        /// controlAutoSize in the SizeChanged handler.
        /// </summary>
        private AutoSizeFormClass asc = new AutoSizeFormClass();

        public Storage() {
            InitializeComponent();
        }

        private void Storage_Load(object sender, EventArgs e)
        {
            table();
        }
        private void table() {
           
            // The store id goes into the first link and into every link the query button builds,
            // so searches stay inside this store.
            string storiesId = LoginUserParam.storesId;

            // Keys are data property names, and each value pairs a column header with a "true" or
            // "false" flag. StorageDetails reads the clicked row by position (order number at 2,
            // store at 10, verifier at 14), and those positions match the key order here.
            // Inserting or moving a key therefore changes what that form shows. The id column is
            // found by name through getCellIndex instead.
            Dictionary<string, string[]> heads = new Dictionary<string, string[]> {
                { "index", new string[]{"序号","true" } },
                { "id", new string[]{ "id","false"} },
                { "indent", new string[]{"入库单号","true"} },
                { "voucher", new string[]{ "单据类型","true"} },
                { "employees", new string[]{"入库人员","true" } },
                { "total_prices", new string[]{ "金额","true"} },
                { "isverify", new string[]{"审核状态","true" } },
                { "createTime", new string[]{"入库时间", "true"} },
                { "remark", new string[]{ "备注", "true"} },
               { "putin_strageimage", new string[]{ "图片","false"} },
               { "stores", new string[]{ "门店","false"} },
               { "storesId", new string[]{ "门店Id","false"} },
               { "supplier", new string[]{ "供应商","false"} },
               { "supplierId", new string[]{ "供应商Id","false"} },
               { "verifier", new string[]{ "审核人","false"} },

            };

            // The first trailing link has an empty strCommon, so the first page is fetched with no
            // search filter.
            DataGrideUtile ndgv
                = new DataGrideUtile(
                    this,
                    heads,
                    false,
                    "/storage/query",
                    "&storesId="+storiesId+"&strCommon=",
                    100,
                    Color.White
                    );
            ndgv.topPanel += delegate (Panel panel)
            {
                Panel PanelStore = new Panel();
               
                TextBox strCommonTextBox = new TextBox();
                strCommonTextBox.BorderStyle = BorderStyle.None;
                strCommonTextBox.Width = 110;
                strCommonTextBox.Dock = DockStyle.Bottom;
              
                strCommonTextBox.Name = "strCommon";
                
                strCommonTextBox.SizeChanged += delegate (object sender, EventArgs e)
                {
                    // The font is half the parent's height in points and is reset on every size
                    // change. A parent 30 pixels high gives 15-point text, and because of integer
                    // division a parent 31 pixels high also gives 15.
                    strCommonTextBox.Font = new Font("宋体", strCommonTextBox.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                };

                PanelStore.Dock = DockStyle.Fill;
               
                PanelStore.Controls.Add(GeneralControlUtiles.getLabelPanel(
                    new Point(10, 13),
                    new Size(160, 22),
                    "strCommonLabel",
                    "订单号/商品名称/员工姓名",
                    strCommonTextBox,
                    true
                    ));
                // Positions come from the form's Width at the moment the panel is built, which
                // puts the query and add buttons 100 pixels apart near the right edge.
                Button queryButton = GeneralControlUtiles.getQueryButton(
                    new Point(Width - 200, 30),
                    new Size(72, 28)
                    );
                queryButton.Click += delegate (object sender, EventArgs e)
                {
                    // EscapeDataString stops characters such as & or spaces in the search text
                    // from splitting the query string, so "a&b" is sent as "a%26b".
                    string urlRearParamLink = "&storesId=" + storiesId + "&strCommon=" + Uri.EscapeDataString(strCommonTextBox.Text);
                    ndgv.urlRearParamLink = urlRearParamLink;
                    // A new search starts at the first page.
                    ndgv.offset = ndgv.currentPage = 0;
                    ndgv.refresh();
                    asc.controllInitializeSize(this);
                };

                PanelStore.Controls.Add(queryButton);
                Button addButton = GeneralControlUtiles.getCustomyButton(
                    "addBnt",
                       "增加",
                    new Point(Width - 100, 30),
                    Color.FromArgb(0, 153, 203),
                    new Size(72, 28)
                    );

                // The add form takes over this form's Owner, and this list form is then closed.
                addButton.Click += delegate (object sender, EventArgs e)
                {
                    AddStorage addStorage = new AddStorage();
                    addStorage.Owner = Owner;
                    addStorage.Show();
                    Close();
                };
                PanelStore.Controls.Add(addButton);
                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "入库信息", PanelStore));
                
            };

            // Each page request is the endpoint plus limit, offset and the current trailing link,
            // for example url?limit=…&offset=0&storesId=…&strCommon= for an empty search. Only the
            // success code passes rows and total to the grid. Any other code shows the server
            // message and leaves the grid unchanged.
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
                if (listOrderDetails.code == ResponseParam.responSesucceed)
                {
                    ndgv.modifyDGVData(listOrderDetails.rows, listOrderDetails.total);
                }
                else
                {
                    MessageBox.Show(listOrderDetails.msg);
                }
            };

            // Numbers the rows handed in from 1 without adding the offset, and paints the order
            // number blue because it is the clickable column. Code "2" becomes 退货单 or 已审核. Any
            // other value, including null (since null + "" is ""), becomes 收货单 or 未审核.
            // StorageDetails later shows these texts.
            ndgv.actionFormatter += delegate (DataGridViewRowCollection rows)
            {
                int _index = ndgv.getCellIndex("index");
                int _voucher = ndgv.getCellIndex("voucher");
             
                int _isverify = ndgv.getCellIndex("isverify");
                int _indent = ndgv.getCellIndex("indent");
               
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Cells[_index].Value = (i + 1);
                    rows[i].Cells[_indent].Style.ForeColor = Color.Blue;
                    rows[i].Cells[_voucher].Value = "2".Equals(rows[i].Cells[_voucher].Value + "") ? "退货单" : "收货单";
                    rows[i].Cells[_isverify].Value = "2".Equals(rows[i].Cells[_isverify].Value + "") ? "已审核" : "未审核";
                }
            };


            // Only clicks on the order number column open details, and RowIndex -1, the header
            // row, is skipped.
            ndgv.dataGV.CellClick += delegate (object sender, DataGridViewCellEventArgs e)
            {
                if ("indent".Equals(ndgv.dataGV.Columns[e.ColumnIndex].DataPropertyName))
                { 
                    if (e.RowIndex >= 0)
                    {
                        int idIndex = ndgv.getCellIndex("id");
                        DataGridViewRow dataGridViewRow = ndgv.dataGV.Rows[e.RowIndex];
                        StorageDetails SD = new StorageDetails(
                            ndgv.dataGV.Rows[e.RowIndex].Cells[idIndex].Value.ToString(),
                            dataGridViewRow
                            );
                        // ShowDialog blocks the list until the details form closes. A form shown
                        // this way is not disposed when it closes, so Dispose is called
                        // explicitly.
                        SD.ShowDialog(this);
                        SD.Dispose();
                    }
                }
                
            };
        }
        private void controlAuto_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }

        /// <summary>
        /// Messages with Msg 0xa3 or 0x0003, or with WParam equal to 61458, stop here and never
        /// reach base.WndProc. Every other message is passed on.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0xa3 && m.Msg != 0x0003 && m.WParam != (IntPtr)61458)
            {
                base.WndProc(ref m);
            }
        }
    }
}
