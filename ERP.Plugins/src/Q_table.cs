/*
 * Plain holder of boolean switches, one per action: adding, modifying, deleting, printing,
 * verifying and cancelling it, freezing, payment, gifts, settings, and viewing records, prices and
 * costs. It has no logic, and every flag starts false until the caller sets it.
 */
namespace ERP.Plugins
{
    /// <summary>
    /// 菜单权限
    /// </summary>
    public class Q_table
    {

        public bool enable_add { get; set; }
        public bool enable_modify { get; set; }
        public bool enable_delete { get; set; }
        public bool enable_print { get; set; }
        public bool enable_verify { get; set; }
        public bool enable_verifyCancel { get; set; }
        public bool enable_freeze { get; set; }
        public bool enable_view_price { get; set; }
        public bool enable_view { get; set; }
        public bool enable_payment { get; set; }
        public bool enable_gift { get; set; }

        /// <summary>
        /// 查看成本价
        /// </summary>
        public bool enable_lowercost { get; set; }
        /// <summary>
        /// 查看最低售价
        /// </summary>
        public bool enable_lowerprices { get; set; }
        /// <summary>
        /// 查看进货单价
        /// </summary>
        public bool enable_viewprices { get; set; }
        public bool enable_setting { get; set; }
    }
}
