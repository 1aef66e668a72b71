/*
 * Declares a customer-service mail type whose constructor takes an index string and whose Create
 * method takes customer, order and PayPal payment data, though neither body does any work.
 */
using Model;
using DAL;
using System.Xml.XPath;
using System.Net.Mail;

namespace BLL.Mail
{
    /// <summary>
    /// 客服邮件类型类
    /// </summary>
    public class Remind
    {
        public Remind(string index)
        {
        }
        /// <param name="userinfo">客户信息(可以为空)</param>
        /// <param name="orderinfo">订单信息(可以为空)</param>
        public void Create(UserSystemInfo userinfo, SaleOrderInfo orderinfo, PaymentPaypal orderpayment)
        {

        }
    }
}
