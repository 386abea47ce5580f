namespace Quanlybanhang
{
    // An edited voucher of the sales journal like NhatKyBanHang_CapNhat, for the edition without the discount data:
    // the lines and totals before and after the edit (Form1.Journals.cs OpenInvoiceDetail opens it instead there).
    public class NhatKyBanHang_CapNhat_Null : NhatKyBanHang_CapNhat
    {
        public NhatKyBanHang_CapNhat_Null(string maPhieu, bool nhapHang) : base(maPhieu, nhapHang, false)
        {
        }
    }
}
