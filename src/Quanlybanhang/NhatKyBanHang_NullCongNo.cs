namespace Quanlybanhang
{
    // A deleted voucher of the sales journal like NhatKyBanHang, for the editions without debts: the same row without
    // the paid and owed amounts (Form1.Journals.cs OpenInvoiceDetail opens it instead of NhatKyBanHang there).
    public class NhatKyBanHang_NullCongNo : NhatKyBanHang
    {
        public NhatKyBanHang_NullCongNo(string maPhieu, bool nhapHang) : base(maPhieu, nhapHang, false)
        {
        }
    }
}
