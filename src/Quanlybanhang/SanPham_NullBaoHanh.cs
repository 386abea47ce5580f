namespace Quanlybanhang
{
    // The product window outside warranty mode: SanPham_NullBaoHanh() adds a product, SanPham_NullBaoHanh(ma) edits
    // the product whose key (the name the user typed, HangHoa.Ma) is ma. It is SanPham without the warranty period
    // (HangHoa.BaoHanh is left as it is). A save sets Form1.bool_refresh.
    public class SanPham_NullBaoHanh : SanPham
    {
        public SanPham_NullBaoHanh() : base(false)
        {
        }

        public SanPham_NullBaoHanh(string ma) : base(ma, false)
        {
        }
    }
}
