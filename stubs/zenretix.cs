// 替身：代替 src/Model.cs 调用的外部辅助库 zenretix，只含被调用的成员，
// 经 MySqlConnector 在 MariaDB 上真实执行 SQL；连接字符串是 App.config 中名为“数据库”的一项。
using System;
using System.Configuration;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using MySqlConnector;

namespace zenretix
{
    /// <summary>
    /// 数据库操作
    /// </summary>
    public static class 数据库
    {
        static MySqlConnection 打开连接()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["数据库"].ConnectionString);
            conn.Open();
            return conn;
        }

        ///<summary>
        ///查询，返回所有行
        ///</summary>
        public static DataTable SQL查询(string sql)
        {
            DataTable dt = new DataTable();
            using (MySqlConnection conn = 打开连接())
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, conn))
            {
                da.Fill(dt);
            }
            return dt;
        }

        ///<summary>
        ///执行语句，返回匹配的行数，失败时返回 -1；id 为新行的ID
        ///</summary>
        static int 执行(string sql, MySqlParameter[] 参数, out long id)
        {
            id = 0;
            try
            {
                using (MySqlConnection conn = 打开连接())
                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(参数);
                    int 行数 = cmd.ExecuteNonQuery();
                    id = cmd.LastInsertedId;
                    return 行数;
                }
            }
            catch (MySqlException)
            {
                return -1;
            }
        }

        ///<summary>
        ///执行语句，返回新行的ID，失败时返回 ""
        ///</summary>
        public static string SQL添加删除修改返ID(string sql)
        {
            long id;
            return 执行(sql, new MySqlParameter[0], out id) < 0 ? "" : id.ToString();
        }

        ///<summary>
        ///执行语句，匹配到行时返回 true
        ///</summary>
        public static bool SQL添加删除修改(string sql, params MySqlParameter[] 参数)
        {
            long id;
            return 执行(sql, 参数, out id) > 0;
        }
    }

    /// <summary>
    /// 文本处理
    /// </summary>
    public static class 文本
    {
        ///<summary>
        ///UTF-8 字节的 MD5，32 位小写十六进制
        ///</summary>
        public static string MD5_文本加密(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLower();
            }
        }
    }
}
