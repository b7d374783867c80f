/*
 * Builds a four-tab window for administrators, members, goods and the consumption log, each tab
 * with a bar of labelled inputs and buttons above a read-only grid. Clicking a grid row loads that
 * record through the model's Get_ methods into the static fields GA_user, GAvip and GAgoods, and
 * copies it into the inputs. Buttons call the model's sent_ methods with those current objects and
 * the input values, then reload every grid and the title. Because the current objects are static,
 * the static 会员消费 and the tests use the same state as the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySqlConnector;

namespace dorlatra
{
    /// <summary>
    /// 主窗口：管理员、会员、商品、统计四页
    /// </summary>
    public class Form1 : Form
    {
        ///<summary>
        ///当前管理员
        ///</summary>
        public static admin GA_user;

        ///<summary>
        ///当前会员
        ///</summary>
        public static vip GAvip;

        ///<summary>
        ///当前商品
        ///</summary>
        public static goods GAgoods;

        /// <summary>
        /// Fills the window; each call to 新页 adds one tab to it.
        /// </summary>
        TabControl 分页 = new TabControl();
        /// <summary>
        /// Each grid gets its columns on its first 填充, named after the public fields of its row
        /// type.
        /// </summary>
        DataGridView 管理员列表 = new DataGridView();
        DataGridView 会员列表 = new DataGridView();
        DataGridView 商品列表 = new DataGridView();
        DataGridView 统计列表 = new DataGridView();

        public Form1()
        {
            ClientSize = new System.Drawing.Size(1000, 560);
            分页.Dock = DockStyle.Fill;
            Controls.Add(分页);

            //管理员
            FlowLayoutPanel 栏 = 新页("管理员", 管理员列表);
            TextBox 管理员姓名 = 字段(栏, "姓名", new TextBox());
            TextBox 管理员密码 = 字段(栏, "密码", new TextBox { UseSystemPasswordChar = true });
            TextBox 管理员手机号 = 字段(栏, "手机号", new TextBox());
            // Integer boxes range from the NumericUpDown default minimum of 0 up to the maximum of
            // 1000000 set in 数字.
            NumericUpDown 管理员类型 = 数字(栏, "类型", 0);
            NumericUpDown 管理员状态 = 数字(栏, "状态", 0);
            // An empty requirement string means 开通 runs with no current object and builds the
            // record only from the inputs.
            按钮(栏, "开通", "", () => admin.sent_管理员开通((int)管理员类型.Value, 管理员姓名.Text, 管理员密码.Text, 管理员手机号.Text));
            // The target row is GA_user.ID, the row last clicked, so editing the inputs alone
            // never changes which admin is updated.
            按钮(栏, "修改", "管理员", () => admin.sent_管理员修改(GA_user.ID, (int)管理员类型.Value, 管理员姓名.Text, 管理员密码.Text, 管理员手机号.Text, (int)管理员状态.Value));
            点击(管理员列表, id =>
            {
                // The id is the text of the grid's ID cell; non-numeric text would make
                // Convert.ToInt32 throw FormatException.
                GA_user = admin.Get_管理员信息(Convert.ToInt32(id));
                管理员姓名.Text = GA_user.a_name;
                // The stored password is never shown, so 修改 sends an empty password unless one is
                // typed; the tests check that an empty password keeps the old one.
                管理员密码.Text = "";
                管理员手机号.Text = GA_user.phone;
                // Setting Value outside 0..1000000 throws ArgumentOutOfRangeException, so stored
                // type and state must fit the box range.
                管理员类型.Value = GA_user.type;
                管理员状态.Value = GA_user.state;
            });

            //会员
            栏 = 新页("会员", 会员列表);
            TextBox 卡号 = 字段(栏, "卡号", new TextBox());
            TextBox 会员姓名 = 字段(栏, "姓名", new TextBox());
            TextBox 电话 = 字段(栏, "电话", new TextBox());
            NumericUpDown 会员类型 = 数字(栏, "类型", 0);
            // Member state is free text, while admin and goods state are numbers.
            TextBox 会员状态 = 字段(栏, "状态", new TextBox());
            NumericUpDown 金额 = 数字(栏, "金额", 0);
            按钮(栏, "开通", "", () => vip.sent_会员开通((int)会员类型.Value, 卡号.Text, 会员姓名.Text, 电话.Text, 会员状态.Text));
            按钮(栏, "修改", "会员", () => vip.sent_会员修改(GAvip.ID, (int)会员类型.Value, 卡号.Text, 会员姓名.Text, 电话.Text, 会员状态.Text));
            按钮(栏, "删除", "会员", () =>
            {
                bool 结果 = vip.sent_会员删除(GAvip.ID);
                // Clearing the current member after the call makes later member buttons prompt
                // instead of using the removed record; 刷新 then shows 无 in the title.
                GAvip = null;
                return 结果;
            });
            按钮(栏, "充值", "会员", () =>
            {
                bool 结果 = vip.Sent_会员充值(GAvip, (int)金额.Value);
                // The member is re-read whether or not the recharge succeeded, so the cached
                // balance matches the database.
                GAvip = vip.Get_会员信息(GAvip.ID.ToString());
                return 结果;
            });
            // 消费 needs all three current objects; see 会员消费 for the steps.
            按钮(栏, "消费", "会员 商品 管理员", 会员消费);
            点击(会员列表, id =>
            {
                GAvip = vip.Get_会员信息(id);
                卡号.Text = GAvip.b_number;
                会员姓名.Text = GAvip.b_name;
                电话.Text = GAvip.b_phone;
                会员类型.Value = GAvip.b_type;
                会员状态.Text = GAvip.b_status;
            });

            //商品
            栏 = 新页("商品", 商品列表);
            TextBox 名称 = 字段(栏, "名称", new TextBox());
            // Price is the only box with two decimal places.
            NumericUpDown 价格 = 数字(栏, "价格", 2);
            TextBox 描述 = 字段(栏, "描述", new TextBox());
            NumericUpDown 库存 = 数字(栏, "库存", 0);
            NumericUpDown 商品状态 = 数字(栏, "状态", 0);
            // The current admin's ID is stored as the goods owner.
            按钮(栏, "发布", "管理员", () => goods.sent_商品发布(名称.Text, (double)价格.Value, 描述.Text, (int)库存.Value, (int)商品状态.Value, GA_user.ID));
            // Keeps the existing owner GAgoods.b_AdminId instead of the current admin.
            按钮(栏, "修改", "商品", () => goods.sent_商品修改(GAgoods.ID, 名称.Text, (double)价格.Value, 描述.Text, (int)库存.Value, (int)商品状态.Value, GAgoods.b_AdminId));
            按钮(栏, "删除", "商品", () =>
            {
                bool 结果 = goods.sent_商品删除(GAgoods.ID);
                GAgoods = null;
                return 结果;
            });
            // The box value is written as the new stock, not added to it: a box value of 3 sets
            // the stock to 3.
            按钮(栏, "库存", "商品", () => goods.sent_商品库存管理(GAgoods.ID, (int)库存.Value));
            点击(商品列表, id =>
            {
                GAgoods = goods.Get_商品信息(id);
                名称.Text = GAgoods.b_name;
                // The double price becomes a decimal for the box; out-of-range values throw as for
                // the other boxes.
                价格.Value = (decimal)GAgoods.b_Price;
                描述.Text = GAgoods.b_content;
                库存.Value = GAgoods.b_stock;
                商品状态.Value = GAgoods.b_state;
            });

            //统计
            新页("统计", 统计列表);
            // The log tab has no buttons; its bar stays empty and a click only shows the record.
            点击(统计列表, id =>
            {
                Log_sum 记录 = Log_sum.Get_统计信息(id);
                MessageBox.Show("账单号 " + 记录.b_bills + "\n商品 " + 记录.b_name + "\n价格 " + 记录.b_Price + "\n卡号 " + 记录.b_VIP + "\n时间 " + 记录.b_WriteTime);
            });

            // The first fill also creates every grid's columns.
            刷新();
        }

        /// <summary>
        /// 会员消费：当前会员买当前商品，余额减去价格，库存减一，记一条统计（经手人为当前管理员）
        /// </summary>
        public static bool 会员消费()
        {
            // The && chain stops at the first failure: a failed charge leaves stock and log
            // untouched, and a failed stock update leaves the charge made but writes no log row.
            // The charge is -Convert.ToInt32(price), which rounds to the nearest integer with ties
            // to even: 30 gives -30, 5.5 gives -6, 6.5 gives -6. Stock is the cached b_stock minus
            // one, written as an absolute value, for example 5 becomes 4. The bill number is the
            // local time to the millisecond as 17 digits. The log row stores the member's card
            // number and the stored price.
            bool 结果 = vip.Sent_会员销费(GAvip, -Convert.ToInt32(GAgoods.b_Price))
                && goods.sent_商品库存管理(GAgoods.ID, GAgoods.b_stock - 1)
                && zenretix.数据库.SQL添加删除修改("insert into b_Log_sum(b_bills, b_goods_id, b_name, b_Price, b_VIP, b_AdminId) values (@bills, @goods_id, @name, @Price, @VIP, @AdminId)",
                    new MySqlParameter("@bills", DateTime.Now.ToString("yyyyMMddHHmmssfff")),
                    new MySqlParameter("@goods_id", GAgoods.ID),
                    new MySqlParameter("@name", GAgoods.b_name),
                    new MySqlParameter("@Price", GAgoods.b_Price),
                    new MySqlParameter("@VIP", GAvip.b_number),
                    new MySqlParameter("@AdminId", GA_user.ID));
            //余额由数据库算出，重新读取
            GAvip = vip.Get_会员信息(GAvip.ID.ToString());
            // False if any step failed; GAvip is re-read in either case.
            return 结果;
        }

        /// <summary>
        /// 重新读取四个列表，标题显示当前的管理员、会员、商品
        /// </summary>
        void 刷新()
        {
            // Each grid is rebuilt from a full select of its table.
            填充(管理员列表, admin.Get_管理员列表信息("select * from b_admin"));
            填充(会员列表, vip.Get_会员列表信息("select * from b_vip"));
            填充(商品列表, goods.Get_商品列表信息("select * from b_goods"));
            填充(统计列表, Log_sum.Get_统计列表信息("select * from b_Log_sum"));
            Text = "会员管理  管理员：" + (GA_user == null ? "无" : GA_user.a_name) + "  会员：" + (GAvip == null ? "无" : GAvip.b_name) + "  商品：" + (GAgoods == null ? "无" : GAgoods.b_name);
        }

        /// <summary>
        /// 用对象的公共字段填充列表
        /// </summary>
        static void 填充<T>(DataGridView 列表, List<T> 项)
        {
            // Type.GetFields() gives public fields only, not properties, so only fields appear as
            // columns.
            FieldInfo[] 各字段 = typeof(T).GetFields();
            // Columns are added only once, so later fills reuse them; a grid always holds the same
            // row type.
            if (列表.Columns.Count == 0)
            {
                foreach (FieldInfo f in 各字段)
                {
                    列表.Columns.Add(f.Name, f.Name);
                }
            }
            // Rows are replaced, not merged; an empty list leaves only the headers.
            列表.Rows.Clear();
            foreach (T x in 项)
            {
                // Cell values follow the same field array that named the columns, so values line
                // up with their columns.
                列表.Rows.Add(各字段.Select(f => f.GetValue(x)).ToArray());
            }
            //当前对象见标题，不以默认选中的第一行示人
            列表.ClearSelection();
        }

        /// <summary>
        /// 新建一页：上方输入栏与按钮，下方只读列表
        /// </summary>
        FlowLayoutPanel 新页(string 标题, DataGridView 列表)
        {
            TabPage 页 = new TabPage(标题);
            FlowLayoutPanel 栏 = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            列表.Dock = DockStyle.Fill;
            // Suppressing the new-row placeholder matters: its ID cell is null and a click on it
            // would throw in 点击.
            列表.ReadOnly = true;
            列表.AllowUserToAddRows = false;
            列表.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            列表.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // The Fill grid is added before the Top bar so that docking places the bar at the top
            // and gives the grid the remaining space; in the other order the grid would lie under
            // the bar.
            页.Controls.Add(列表);
            页.Controls.Add(栏);
            分页.TabPages.Add(页);
            return 栏;
        }

        /// <summary>
        /// 在输入栏加一个带标签的输入框
        /// </summary>
        static T 字段<T>(FlowLayoutPanel 栏, string 标题, T 控件) where T : Control
        {
            // The top margin of 8 brings the label text level with the control beside it.
            栏.Controls.Add(new Label { Text = 标题, AutoSize = true, Margin = new Padding(6, 8, 0, 0) });
            栏.Controls.Add(控件);
            return 控件;
        }

        /// <summary>
        /// 在输入栏加一个数字框
        /// </summary>
        static NumericUpDown 数字(FlowLayoutPanel 栏, string 标题, int 小数位)
        {
            // Uses 数字框 so that typed numbers are still read after the program has set the text.
            return 字段(栏, 标题, new 数字框 { DecimalPlaces = 小数位, Maximum = 1000000, Width = 80 });
        }

        /// <summary>
        /// 在输入栏加一个按钮：缺少所需的当前管理员、会员或商品时提示，否则执行操作，刷新列表并显示成功或失败
        /// </summary>
        void 按钮(FlowLayoutPanel 栏, string 标题, string 需要, Func<bool> 操作)
        {
            Button 钮 = new Button { Text = 标题, AutoSize = true };
            钮.Click += delegate
            {
                // 需要 is checked with Contains in the order admin, member, goods, so only the first
                // missing one is named: for 消费 with neither admin nor member it asks for the
                // admin.
                string 缺少 = 需要.Contains("管理员") && GA_user == null ? "管理员"
                    : 需要.Contains("会员") && GAvip == null ? "会员"
                    : 需要.Contains("商品") && GAgoods == null ? "商品" : "";
                if (缺少 != "")
                {
                    MessageBox.Show("请先选择" + 缺少);
                    return;
                }
                bool 结果 = 操作();
                // The grids are refreshed even after a failure, so they always show the database.
                刷新();
                MessageBox.Show(结果 ? "成功" : "失败");
            };
            栏.Controls.Add(钮);
        }

        /// <summary>
        /// 点击列表中的一行时，把该行的ID交给 选中
        /// </summary>
        static void 点击(DataGridView 列表, Action<string> 选中)
        {
            列表.CellClick += delegate (object sender, DataGridViewCellEventArgs e)
            {
                // RowIndex is -1 for the header row, which carries no record.
                if (e.RowIndex >= 0)
                {
                    // Relies on a column named ID, which exists only when the row type has a
                    // public field named ID.
                    选中(列表.Rows[e.RowIndex].Cells["ID"].Value.ToString());
                }
            };
        }
    }

    /// <summary>
    /// 数字框：Mono 的 NumericUpDown 在程序写入相同的文本后会忽略用户的下一次输入，这里把每次文本改变都记为用户输入
    /// </summary>
    class 数字框 : NumericUpDown
    {
        protected override void OnTextBoxTextChanged(object source, EventArgs e)
        {
            base.OnTextBoxTextChanged(source, e);
            // Setting UserEdit after the base handling makes the control parse the text into Value
            // at the next validation.
            UserEdit = true;
        }
    }
}
