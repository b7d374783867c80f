/*
 * Maps the tables b_admin, b_vip, b_Log_sum and b_goods to plain field classes, and builds insert,
 * update and delete SQL for them as strings. Each class has a list loader that runs
 * caller-supplied SQL through zenretix.数据库.SQL查询 and copies each row's cells into a new object by
 * column position. Each single-record getter builds a select by ID and returns the first match, or
 * a blank object if there is none. Write methods quote text through SqlText.Escape, run the
 * statement, and on success update the matching static on Form1 (GA_user, GAvip or GAgoods) so it
 * reflects what was written.
 */
using System;
using System.Collections.Generic;

namespace dorlatra
{
    /// <summary>
    /// SQL 文本值转义
    /// </summary>
    internal static class SqlText
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string instead of throwing.
        /// </summary>
        public static string Escape(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
    }

    /// <summary>
    /// 管理员列表表
    /// </summary>
    public class admin
    {
        ///<summary>
        ///主键id
        ///</summary>		
        public int ID;

        ///<summary>
        ///添加时间
        ///</summary>		
        public string WriteTime;

        ///<summary>
        ///姓名
        ///</summary>		
        public string a_name;

        ///<summary>
        ///密码
        ///</summary>		
        public string password;

        ///<summary>
        ///手机号
        ///</summary>		
        public string phone;

        ///<summary>
        ///类型
        ///</summary>		
        public int type;

        ///<summary>
        ///开通状态
        ///</summary>		
        public int state;


        /// <summary>
        /// When no row matches, returns a freshly constructed admin (ID 0, strings null) rather
        /// than null, so callers can't tell a miss by a null check.
        /// </summary>
        public static admin Get_管理员信息(int id)
        {
            admin info_m = new admin();
            // id is an int, so the concatenation can only add digits to the where clause.
            List<admin> info_m_list = Get_管理员列表信息("select * from b_admin  where ID=" + id +"");

            if (info_m_list.Count > 0)
            {
                info_m = info_m_list[0];
            }

            return info_m;
        }

        /// <summary>
        /// Runs the given SQL unchanged and turns each result row into one admin; the statement
        /// must return the b_admin columns in table order, because cells are read by index.
        /// </summary>
        public static List<admin> Get_管理员列表信息(string sql)
        {
            List<admin> info_m_list = new List<admin>();

            System.Data.DataTable dt = zenretix.数据库.SQL查询(sql);

            for (int i_linshi = 0; i_linshi < dt.Rows.Count; i_linshi++)
            {
                // Column 3 is never read, so password stays null on loaded objects; an empty or
                // null cell in column 0, 5 or 6 becomes "" through ToString, and Convert.ToInt32
                // then throws a FormatException.
                admin info_m_dt = new admin();

                //主键id
                info_m_dt.ID = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[0].ToString());

                //添加时间
                info_m_dt.WriteTime = dt.Rows[i_linshi].ItemArray[1].ToString();

                //姓名
                info_m_dt.a_name = dt.Rows[i_linshi].ItemArray[2].ToString();

                //手机号
                info_m_dt.phone = dt.Rows[i_linshi].ItemArray[4].ToString();

                //类型
                info_m_dt.type = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[5].ToString());

                //开通状态
                info_m_dt.state = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[6].ToString());


                info_m_list.Add(info_m_dt);
            }

            return info_m_list;
        }

        /// <summary>
        /// Stores the password only after passing it through zenretix.文本.MD5_文本加密; name and phone
        /// are escaped, and b_type is written as a quoted number.
        /// </summary>
        public static bool sent_管理员开通(int b_type, string b_name, string b_password, string b_phone)
        {
            string id = zenretix.数据库.SQL添加删除修改返ID("insert into b_admin(b_name, b_password, b_phone, b_type) values ('" + SqlText.Escape(b_name) + "','" + zenretix.文本.MD5_文本加密(b_password) + "','" + SqlText.Escape(b_phone) + "','" + b_type.ToString() + "')");
            // The insert call hands back the new row's ID as a string, and an empty string is
            // treated as failure.
            if (id != "")//添加成功
            {
                // Reads the new row back by its ID, so Form1.GA_user also holds the values the
                // database filled in, such as the add time.
                Form1.GA_user = admin.Get_管理员信息(Convert.ToInt32(id));
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool sent_管理员修改(int ID, int b_type, string b_name, string b_password, string b_phone,int b_state)
        {
            string sql = "";
            // An empty password means the b_password column is left out of the update, so the
            // stored value stays as it was.
            if (b_password == "")//不修改密码
            {
                sql = "update b_admin set b_name='" + SqlText.Escape(b_name) + "',b_phone='" + SqlText.Escape(b_phone) + "', b_type='" + b_type.ToString() + "', b_state='" + b_state + "' where ID=" + ID.ToString();
            }
            else//修改密码
            {
                sql = "update b_admin set b_name='" + SqlText.Escape(b_name) + "', b_password='" + zenretix.文本.MD5_文本加密(b_password) + "',b_phone='" + SqlText.Escape(b_phone) + "', b_type='" + b_type.ToString() + "', b_state='" + b_state.ToString() + "' where ID=" + ID.ToString();

            }
            zenretix.数据库.SQL添加删除修改返ID(sql);
            if (zenretix.数据库.SQL添加删除修改(sql))//添加成功
            {
                // Only phone, type and state are copied into Form1.GA_user; a_name keeps its
                // earlier in-memory value even though b_name was written.
                Form1.GA_user.phone = b_phone;
                Form1.GA_user.type = b_type;
                Form1.GA_user.state = b_state;
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 会员表管理列表
    /// </summary>
    public class vip
    {
        ///<summary>
        ///主键id
        ///</summary>		
        public int ID;

        ///<summary>
        ///添加时间
        ///</summary>		
        public DateTime b_WriteTime;

        ///<summary>
        ///会员卡号
        ///</summary>		
        public string b_number;

        ///<summary>
        ///会员类型
        ///</summary>		
        public int b_type;

        ///<summary>
        ///会员余额
        ///</summary>		
        public double b_balance;

        ///<summary>
        ///积分
        ///</summary>		
        public int b_integral;

        ///<summary>
        ///会员姓名
        ///</summary>		
        public string b_name;

        ///<summary>
        ///联系电话
        ///</summary>		
        public string b_phone;

        ///<summary>
        ///会员状态
        ///</summary>		
        public string b_status;

        ///<summary>
        ///最后时间
        ///</summary>		
        public DateTime b_lasttime;

        ///<summary>
        ///是否激活
        ///</summary>		
        public int b_state;

        public int b_AdminId;


        /// <summary>
        /// id is pasted into the where clause unquoted, so it has to be a numeric string such as
        /// the one returned by an insert.
        /// </summary>
        public static vip Get_会员信息(string id)
        {
            vip info_m = new vip();
            List<vip> info_m_list = Get_会员列表信息("select * from b_vip  where ID=" + id + "");

            if (info_m_list.Count > 0)
            {
                info_m = info_m_list[0];
            }

            return info_m;
        }


        /// <summary>
        /// Same positional mapping as the other loaders, over eleven b_vip columns in table order.
        /// </summary>
        public static List<vip> Get_会员列表信息(string sql)
        {
            List<vip> info_m_list = new List<vip>();

            System.Data.DataTable dt = zenretix.数据库.SQL查询(sql);

            for (int i_linshi = 0; i_linshi < dt.Rows.Count; i_linshi++)
            {
                // b_AdminId is not read here and stays 0; the two DateTime cells go to
                // Convert.ToDateTime as raw objects, while the numeric cells go through their
                // string form first.
                vip info_m_dt = new vip();

                //主键id
                info_m_dt.ID = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[0].ToString());

                //添加时间
                info_m_dt.b_WriteTime = Convert.ToDateTime(dt.Rows[i_linshi].ItemArray[1]);

                //会员卡号
                info_m_dt.b_number = dt.Rows[i_linshi].ItemArray[2].ToString();

                //会员类型
                info_m_dt.b_type = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[3].ToString());

                //会员余额
                info_m_dt.b_balance = Convert.ToDouble(dt.Rows[i_linshi].ItemArray[4].ToString());

                //积分
                info_m_dt.b_integral = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[5].ToString());

                //会员姓名
                info_m_dt.b_name = dt.Rows[i_linshi].ItemArray[6].ToString();

                //联系电话
                info_m_dt.b_phone = dt.Rows[i_linshi].ItemArray[7].ToString();

                //会员状态
                info_m_dt.b_status = dt.Rows[i_linshi].ItemArray[8].ToString();

                //最后时间
                info_m_dt.b_lasttime = Convert.ToDateTime(dt.Rows[i_linshi].ItemArray[9]);

                //是否激活
                info_m_dt.b_state = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[10].ToString());


                info_m_list.Add(info_m_dt);
            }

            return info_m_list;
        }

        /// <summary>
        /// Writes the new balance as Gbvip.b_balance + i, e.g. 50.5 + 20 gives '70.5'; the sum
        /// comes from the balance held in Gbvip, not from the database, and Gbvip.b_balance itself
        /// is not changed.
        /// </summary>
        public static bool Sent_会员充值(vip Gbvip, int i)
        {
            if (zenretix.数据库.SQL添加删除修改("update b_vip set b_balance='" + (Gbvip.b_balance + i).ToString() + "' where ID=" + Gbvip.ID.ToString()))//添加成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Balance, integral and the other columns not listed are not written by this insert;
        /// b_type goes in as a quoted number.
        /// </summary>
        public static bool sent_会员开通(int b_type, string b_number, string b_name, string b_phone, string b_status)
        {
            string id = zenretix.数据库.SQL添加删除修改返ID("insert into b_vip(b_type, b_number, b_name,b_phone,b_status) values ('" + b_type + "','" + SqlText.Escape(b_number) + "','" + SqlText.Escape(b_name) + "','" + SqlText.Escape(b_phone) + "','" + SqlText.Escape(b_status) + "')");
            if (id != "")//添加成功
            {
                // On success, the new member is read back by its returned ID into Form1.GAvip.
                Form1.GAvip = vip.Get_会员信息(id);
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool sent_会员修改(int ID, int b_type, string b_number, string b_name, string b_phone, string b_status)
        {

            string sql = "update b_vip set b_type='" + b_type + "', b_number='" + SqlText.Escape(b_number) + "',b_name='" + SqlText.Escape(b_name) + "', b_phone='" + SqlText.Escape(b_phone) + "', b_status='" + SqlText.Escape(b_status) + "' where ID=" + ID.ToString();

            zenretix.数据库.SQL添加删除修改返ID(sql);
            if (zenretix.数据库.SQL添加删除修改(sql))//添加成功
            {
                // Mirrors the five written values into Form1.GAvip; fields not in the update, such
                // as balance, keep their in-memory values.
                Form1.GAvip.b_type = b_type;
                Form1.GAvip.b_number = b_number;
                Form1.GAvip.b_name = b_name;
                Form1.GAvip.b_phone = b_phone;
                Form1.GAvip.b_status = b_status;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the b_vip row by ID; the result is whatever the database call reports.
        /// </summary>
        public static bool sent_会员删除(int ID)
        {
            if (zenretix.数据库.SQL添加删除修改("delete from b_vip where ID=" + ID.ToString()))//添加成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same arithmetic as Sent_会员充值, so a negative i lowers the balance, e.g. 70.5 +
        /// (-30) stores '40.5'; Gbvip is not updated.
        /// </summary>
        public static bool Sent_会员销费(vip Gbvip, int i)
        {
            if (zenretix.数据库.SQL添加删除修改("update b_vip set b_balance='" + (Gbvip.b_balance + i).ToString() + "' where ID=" + Gbvip.ID.ToString()))//添加成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// 统计列表
    /// </summary>
    public class Log_sum
    {
        ///<summary>
        ///主键id
        ///</summary>		
        public int ID;

        ///<summary>
        ///账单号
        ///</summary>		
        public string b_bills;

        ///<summary>
        ///商品id
        ///</summary>		
        public int b_goods_id;

        ///<summary>
        ///商品名称
        ///</summary>		
        public string b_name;

        ///<summary>
        ///商品价格
        ///</summary>		
        public double b_Price;

        ///<summary>
        ///购买时间
        ///</summary>		
        public DateTime b_WriteTime;

        ///<summary>
        ///购买卡号
        ///</summary>		
        public string b_VIP;

        ///<summary>
        ///购买人id
        ///</summary>		
        public int b_AdminId;


        /// <summary>
        /// Fetches one b_Log_sum row by an ID string placed unquoted in the SQL; on a miss it
        /// returns a blank Log_sum with ID 0.
        /// </summary>
        public static Log_sum Get_统计信息(string id)
        {
            Log_sum info_m = new Log_sum();
            List<Log_sum> info_m_list = Get_统计列表信息("select * from b_Log_sum  where ID=" + id + "");

            if (info_m_list.Count > 0)
            {
                info_m = info_m_list[0];
            }

            return info_m;
        }


        /// <summary>
        /// Maps eight b_Log_sum columns by position; the result depends on the table keeping that
        /// column order.
        /// </summary>
        public static List<Log_sum> Get_统计列表信息(string sql)
        {
            List<Log_sum> info_m_list = new List<Log_sum>();

            System.Data.DataTable dt = zenretix.数据库.SQL查询(sql);

            for (int i_linshi = 0; i_linshi < dt.Rows.Count; i_linshi++)
            {
                // Price is converted straight from the cell object, while the purchase time is
                // parsed from the cell's string form; an empty b_goods_id or b_AdminId cell makes
                // Convert.ToInt32 throw.
                Log_sum info_m_dt = new Log_sum();

                //主键id
                info_m_dt.ID = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[0].ToString());

                //账单号
                info_m_dt.b_bills = dt.Rows[i_linshi].ItemArray[1].ToString();

                //商品id
                info_m_dt.b_goods_id = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[2].ToString());

                //商品名称
                info_m_dt.b_name = dt.Rows[i_linshi].ItemArray[3].ToString();

                //商品价格
                info_m_dt.b_Price = Convert.ToDouble(dt.Rows[i_linshi].ItemArray[4]);

                //购买时间
                info_m_dt.b_WriteTime = Convert.ToDateTime(dt.Rows[i_linshi].ItemArray[5].ToString());

                //购买卡号
                info_m_dt.b_VIP = dt.Rows[i_linshi].ItemArray[6].ToString();

                //购买人id
                info_m_dt.b_AdminId = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[7].ToString());


                info_m_list.Add(info_m_dt);
            }

            return info_m_list;
        }
    }

    /// <summary>
    /// 商品会员列表管理
    /// </summary>
    public class goods
    {
        ///<summary>
        ///主键id
        ///</summary>		
        public int ID;

        ///<summary>
        ///商品名称
        ///</summary>		
        public string b_name;

        ///<summary>
        ///商品价格
        ///</summary>		
        public double b_Price;

        ///<summary>
        ///商品描述
        ///</summary>		
        public string b_content;

        ///<summary>
        ///添加时间
        ///</summary>		
        public DateTime b_WriteTime;

        ///<summary>
        ///库存
        ///</summary>		
        public int b_stock;

        ///<summary>
        ///状态
        ///</summary>		
        public int b_state;

        ///<summary>
        ///发布者
        ///</summary>		
        public int b_AdminId;


        /// <summary>
        /// Returns the first b_goods row with this ID, or a new goods with ID 0 and null strings if
        /// none matches.
        /// </summary>
        public static goods Get_商品信息(string id)
        {
            goods info_m = new goods();
            List<goods> info_m_list = Get_商品列表信息("select * from b_goods  where ID=" + id + "");

            if (info_m_list.Count > 0)
            {
                info_m = info_m_list[0];
            }

            return info_m;
        }

     
        /// <summary>
        /// Runs the supplied SQL and maps eight b_goods columns by index into goods objects, in the
        /// order the query returns the rows.
        /// </summary>
        public static List<goods> Get_商品列表信息(string sql)
        {
            List<goods> info_m_list = new List<goods>();

            System.Data.DataTable dt = zenretix.数据库.SQL查询(sql);

            for (int i_linshi = 0; i_linshi < dt.Rows.Count; i_linshi++)
            {
                // Columns 5 to 7 go through ToString before Convert.ToInt32, so an empty stock,
                // state or publisher cell throws a FormatException.
                goods info_m_dt = new goods();

                //主键id
                info_m_dt.ID = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[0].ToString());

                //商品名称
                info_m_dt.b_name = dt.Rows[i_linshi].ItemArray[1].ToString();

                //商品价格
                info_m_dt.b_Price = Convert.ToDouble(dt.Rows[i_linshi].ItemArray[2].ToString());

                //商品描述
                info_m_dt.b_content = dt.Rows[i_linshi].ItemArray[3].ToString();

                //添加时间
                info_m_dt.b_WriteTime = Convert.ToDateTime(dt.Rows[i_linshi].ItemArray[4]);

                //库存
                info_m_dt.b_stock = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[5].ToString());

                //状态
                info_m_dt.b_state = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[6].ToString());

                //发布者
                info_m_dt.b_AdminId = Convert.ToInt32(dt.Rows[i_linshi].ItemArray[7].ToString());


                info_m_list.Add(info_m_dt);
            }

            return info_m_list;
        }




        /// <summary>
        /// Text fields are escaped; price, stock, state and publisher go in as quoted numbers, with
        /// b_Price formatted by default double-to-string conversion.
        /// </summary>
        public static bool sent_商品发布(string b_name, double b_Price, string b_content, int b_stock, int b_state,int b_AdminId)
        {
            string id = zenretix.数据库.SQL添加删除修改返ID("insert into b_goods(b_name, b_Price,b_content,b_stock,b_state,b_AdminId) values ('" + SqlText.Escape(b_name) + "','" + b_Price + "','" + SqlText.Escape(b_content) + "','" + b_stock + "','" + b_state + "','" + b_AdminId + "')");
            if (id != "")//添加成功
            {
                // The inserted row is loaded back by the returned ID so Form1.GAgoods holds the
                // database's own copy, including its add time.
                Form1.GAgoods = goods.Get_商品信息(id);
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Removes the product row by ID and reports the database call's success.
        /// </summary>
        public static bool sent_商品删除(int ID)
        {
            if (zenretix.数据库.SQL添加删除修改("delete from b_goods where ID=" + ID.ToString()))//添加成功
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The update sets name, price, content, stock and state for the given ID; b_AdminId is not
        /// part of the SET list.
        /// </summary>
        public static bool sent_商品修改(int ID, string b_name, double b_Price, string b_content, int b_stock, int b_state, int b_AdminId)
        {

            string sql = "update b_goods set b_name='" + SqlText.Escape(b_name) + "', b_Price='" + b_Price.ToString() + "',b_content='" + SqlText.Escape(b_content) + "',  b_stock='" + b_stock.ToString() + "', b_state='" + b_state.ToString() + "' where ID=" + ID.ToString();



            zenretix.数据库.SQL添加删除修改返ID(sql);
            if (zenretix.数据库.SQL添加删除修改(sql))//添加成功
            {
                // Copies the five written values into Form1.GAgoods so the current product matches
                // the stored row.
                Form1.GAgoods.b_name = b_name;
                Form1.GAgoods.b_Price = b_Price;
                Form1.GAgoods.b_content = b_content;
                Form1.GAgoods.b_stock = b_stock;
                Form1.GAgoods.b_state = b_state;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets stock to an absolute value rather than adding to it, e.g. passing 12 stores 12
        /// whatever the previous stock was.
        /// </summary>
        public static bool sent_商品库存管理(int ID,int b_stock)
        {

            string sql = "update b_goods set b_stock='" + b_stock.ToString() + "' where ID=" + ID.ToString();



            zenretix.数据库.SQL添加删除修改返ID(sql);
            if (zenretix.数据库.SQL添加删除修改(sql))//添加成功
            {
                // Only the stock field of Form1.GAgoods is refreshed, and only when the update
                // reports success.
                Form1.GAgoods.b_stock = b_stock;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
