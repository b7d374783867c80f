using System.Windows.Forms;

namespace dorlatra
{
    /// <summary>
    /// 主窗口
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

        public Form1()
        {
            Text = "会员管理";
        }
    }
}
