/*
 * xUnit facts that call each model operation as the window does and then read the stored values
 * back through the zenretix stub's real database. After each 开通 or 发布 they take the new record
 * from Form1's static fields, so the facts share that state. The facts in this one class run one
 * after another.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace dorlatra.tests
{
    /// <summary>
    /// src/Model.cs 的每项操作，按程序的调用方式执行，再读回数据库中的值（共用 Form1 的静态字段，逐个运行）
    /// </summary>
    public class ModelTests
    {
        static DataRow 读行(string 表, int id)
        {
            // Builds the query from the table name and id; if no row matches, Rows[0] throws
            // IndexOutOfRangeException and the fact fails.
            return zenretix.数据库.SQL查询("select * from " + 表 + " where ID=" + id).Rows[0];
        }

        [Fact]
        public void 管理员开通与修改()
        {
            Assert.True(admin.sent_管理员开通(1, "张三", "abc", "13800000001"));
            int id = Form1.GA_user.ID;
            Assert.Equal("张三", Form1.GA_user.a_name);
            // The stored password equals a fixed hash literal, not the typed text.
            Assert.Equal("9098b617171e5464c43a69093fed6963", 读行("b_admin", id)["b_password"]);

            // 密码为空：保留原密码
            Assert.True(admin.sent_管理员修改(id, 2, "张三", "", "13800000002", 1));
            DataRow 行 = 读行("b_admin", id);
            Assert.Equal("9098b617171e5464c43a69093fed6963", 行["b_password"]);
            Assert.Equal("13800000002", 行["b_phone"]);
            Assert.Equal(1, admin.Get_管理员信息(id).state);

            Assert.True(admin.sent_管理员修改(id, 2, "张三", "新密码", "13800000002", 1));
            // A non-empty password is stored as MD5_文本加密 of the new text.
            Assert.Equal(zenretix.文本.MD5_文本加密("新密码"), 读行("b_admin", id)["b_password"]);
        }

        [Fact]
        public void 会员开通修改充值删除()
        {
            Assert.True(vip.sent_会员开通(1, "V001", "李四", "13900000001", "正常"));
            int id = Form1.GAvip.ID;
            Assert.True(vip.sent_会员修改(id, 2, "V002", "李四", "13900000002", "冻结"));
            vip 会员 = vip.Get_会员信息(id.ToString());
            Assert.Equal("V002", 会员.b_number);
            Assert.Equal("冻结", 会员.b_status);

            Assert.True(vip.Sent_会员充值(会员, 100));
            // One recharge of 100 gives a balance of 100, so a new member starts at 0.
            Assert.Equal(100.0, vip.Get_会员信息(id.ToString()).b_balance);

            Assert.True(vip.sent_会员删除(id));
            Assert.Empty(vip.Get_会员列表信息("select * from b_vip where ID=" + id));
            // 已删除的会员：没有匹配的行
            Assert.False(vip.sent_会员删除(id));
        }

        [Fact]
        public void 商品发布修改库存删除()
        {
            // Owner ID 7 is passed directly; 发布 does not need the current admin here.
            Assert.True(goods.sent_商品发布("苹果", 5.5, "红富士", 10, 1, 7));
            int id = Form1.GAgoods.ID;
            Assert.Equal(7, goods.Get_商品信息(id.ToString()).b_AdminId);

            Assert.True(goods.sent_商品修改(id, "青苹果", 6.25, "青", 8, 0, 7));
            goods 商品 = goods.Get_商品信息(id.ToString());
            Assert.Equal("青苹果", 商品.b_name);
            Assert.Equal(6.25, 商品.b_Price);

            Assert.True(goods.sent_商品库存管理(id, 3));
            Assert.Equal(3, goods.Get_商品信息(id.ToString()).b_stock);

            Assert.True(goods.sent_商品删除(id));
            Assert.Empty(goods.Get_商品列表信息("select * from b_goods where ID=" + id));
        }

        [Fact]
        public void 会员消费两次()
        {
            admin.sent_管理员开通(1, "收银员", "abc", "13700000001");
            vip.sent_会员开通(1, "V100", "王五", "13700000002", "正常");
            goods.sent_商品发布("牛奶", 30, "一箱", 5, 1, Form1.GA_user.ID);
            Assert.True(vip.Sent_会员充值(Form1.GAvip, 100));
            // Re-reads the member so that 会员消费 charges against the current balance.
            Form1.GAvip = vip.Get_会员信息(Form1.GAvip.ID.ToString());

            Assert.True(Form1.会员消费());
            Assert.True(Form1.会员消费());
            // 100 - 30 - 30 = 40 after two purchases of a price of 30.
            Assert.Equal(40.0, vip.Get_会员信息(Form1.GAvip.ID.ToString()).b_balance);
            // Stock 5 minus one per purchase gives 3.
            Assert.Equal(3, goods.Get_商品信息(Form1.GAgoods.ID.ToString()).b_stock);

            List<Log_sum> 记录 = Log_sum.Get_统计列表信息("select * from b_Log_sum where b_goods_id=" + Form1.GAgoods.ID);
            Assert.Equal(2, 记录.Count);
            // Reads the second log row again by its ID to check the single-record query.
            Log_sum 一条 = Log_sum.Get_统计信息(记录[1].ID.ToString());
            Assert.Equal("牛奶", 一条.b_name);
            Assert.Equal(30.0, 一条.b_Price);
            Assert.Equal("V100", 一条.b_VIP);
            Assert.Equal(Form1.GA_user.ID, 一条.b_AdminId);
        }
    }
}
