using System.Collections.Generic;

namespace FendeNor.Document.SDK.Models.Doc
{
    /// <summary>
    /// Fields are plain strings, so dates and amounts go to the service exactly as the caller
    /// formats them.
    /// </summary>
    public class StatementInfoRequest
    {

        /// <summary>
        /// 生成日期
        /// </summary>
        public string GenerationDate { get; set; }
        /// <summary>
        /// 收款人账户名
        /// </summary>
        public string SellerName { get; set; }
        /// <summary>
        /// 收款人地址
        /// </summary>
        public string SellerAddress { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// ABA
        /// </summary>
        public string ABA { get; set; }
        /// <summary>
        /// 账户号
        /// </summary>
        public string AccountNumber { get; set; }
        /// <summary>
        /// 账户开通日期
        /// </summary>
        public string AccountCreateDate { get; set; }

        /// <summary>
        /// Transaction rows for the statement; it starts as an empty list, so a statement with no
        /// transactions serializes as [] rather than null.
        /// </summary>
        public List<TranInfo> List { get; set; } = new List<TranInfo>();
    }

    /// <summary>
    /// One statement row; In, Out and AccountBalance are preformatted text, not numbers, and no
    /// arithmetic checks them against each other.
    /// </summary>
    public class TranInfo
    {
        public string Date { get; set; }
        public string Currency { get; set; }
        public string In { get; set; }
        public string Out { get; set; }
        public string AccountBalance { get; set; }
    }

    /// <summary>
    /// Carries the same account fields as StatementInfoRequest but no transaction list.
    /// </summary>
    public class AccountCertificateInfoReqest
    {
        /// <summary>
        /// 生成日期
        /// </summary>
        public string GenerationDate { get; set; }
        /// <summary>
        /// 收款人账户名
        /// </summary>
        public string SellerName { get; set; }
        /// <summary>
        /// 收款人地址
        /// </summary>
        public string SellerAddress { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// ABA
        /// </summary>
        public string ABA { get; set; }
        /// <summary>
        /// 账户号
        /// </summary>
        public string AccountNumber { get; set; }
        /// <summary>
        /// 账户开通日期
        /// </summary>
        public string AccountCreateDate { get; set; }
    }
}
