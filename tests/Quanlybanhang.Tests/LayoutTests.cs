using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quanlybanhang;
using Xunit;

namespace Quanlybanhang.Tests
{
    public class LayoutTests
    {
        // Each page from its menu entries (the top tab, then the left entry; pages whose top tab is hidden are skipped), the tab control that shows it, and the
        // filter boxes whose choices move or show its controls.
        private static readonly string[][] Pages =
        {
            new[] { "lblSalesTab labelSalesMainActive", "tabSales", "chkSalesMenuGroup cbChucNang_BanHang" },
            new[] { "lblSalesTab label12", "tabSales", "" },
            new[] { "lblSalesTab label11", "tabSales", "comboBox01" },
            new[] { "lblSalesTab label10", "tabSales", "reportTypeCombo" },
            new[] { "lblSalesTab label30", "tabSales", "" },
            new[] { "lblImportTab labelImportMainActive", "tabImport", "chkImportProductGroup cbChucNang_NhapHang" },
            new[] { "lblImportTab labelImportListActive", "tabImport", "" },
            new[] { "lblImportTab labelImportSupplierActive", "tabImport", "comboBox03" },
            new[] { "lblImportTab label17", "tabImport", "secondaryReportTypeCombo" },
            new[] { "lblImportTab label32", "tabImport", "" },
            new[] { "lblGoodsTab labelProductMainActive", "tabGoods", "" },
            new[] { "lblGoodsTab labelProductExtraActive", "tabGoods", "" },
            new[] { "lblWarrantyTab panelBHoverLabel", "tabControl01", "IsActiveCheckBox" },
            new[] { "lblWarrantyTab warrantyHoverLabel", "tabControl01", "" },
            new[] { "lblWarrantyTab warrantyToolbar", "tabControl01", "filterComboBox3" },
            new[] { "lblWarrantyTab cbPhieuBaoHanhChitiet", "tabControl01", "filterModeComboBox" },
            new[] { "lblExpenseTab lblCashTab", "tabMain", "" },
            new[] { "lblExpenseTab lblManagerTab", "tabMain", "" },
            new[] { "lblEmployeeTab labelEmployeeMainActive", "tabEmployee", "" },
            new[] { "lblEmployeeTab labelEmployeeListActive", "tabEmployee", "" },
            new[] { "lblStatusOff lblPanelOn", "tabSub", "cboMode" },
            new[] { "lblStatusOff btnStat1", "tabSub", "" },
            new[] { "lblStatusOff btnStat2", "tabSub", "" },
        };

        // At the window's own size, with the shipped settings, the other display settings and both warranty-mode layouts,
        // every input control of every page and tab is whole inside its parents and covered by no other input, grid or panel.
        [Theory]
        [InlineData("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 0")]
        [InlineData("UPDATE CauHinh SET bool_ChietKhau_BanHang = 1, bool_ChietKhau_NhapHang = 1, bool_KhuyenMai_BanHang = 1, bool_KhuyenMai_NhapHang = 1;"
            + "UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 0")]
        [InlineData("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 1")]
        public void EveryPageShowsItsInputsUncovered(string settings)
        {
            TestData.NewDataFile();
            foreach (string statement in settings.Split(';'))
            {
                Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount(statement));
            }
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            List<string> faults = new List<string>();
            // Pages without data say so in a message box: each is answered.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (sender, e) => Application.OpenForms.OfType<ThongBao>().Where(f => f.Visible).ToList()
                .ForEach(dialog => TestData.Find<Button>(dialog, "btnDongY").PerformClick());
            answer.Start();
            try
            {
                main.WindowState = FormWindowState.Normal;
                main.ClientSize = new Size(1280, 720);
                foreach (string[] page in Pages.Where(p => TestData.Find<Control>(main, p[0].Split(' ')[0]).Visible))
                {
                    Open(main, page[0]);
                    Control screen = TestData.Find<Control>(main, page[1]);
                    faults.AddRange(Faults(screen).Select(f => page[0] + ": " + f));
                    foreach (string name in page[2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        Control filter = TestData.Find<Control>(main, name);
                        ComboBox choices = filter as ComboBox;
                        for (int i = 0; i < (choices == null ? 2 : choices.Items.Count); i++)
                        {
                            if (choices == null)
                            {
                                TestData.Click(filter);
                            }
                            else if (!choices.Items[i].ToString().StartsWith("──"))
                            {
                                choices.SelectedIndex = i;
                            }
                            faults.AddRange(Faults(screen).Select(f => page[0] + " " + name + "=" + filter.Text + ": " + f));
                        }
                    }
                }
            }
            finally
            {
                answer.Dispose();
                main.Close();
            }
            Assert.True(faults.Count == 0, string.Join("\n", faults.Distinct()));
        }

        // The sales report reads its dates from fromDatePicker and toDatePicker; the revenue page reads toDatePicker and
        // the warranty ticket list fromDatePicker too: each screen that is shown holds the pickers that its pages read.
        [Fact]
        public void TheSharedDatePickersStandOnTheScreenThatReadsThem()
        {
            TestData.NewDataFile();
            Assert.True(new Resources.OleDbDataAccessBase().ExecuteUpdateWithCount("UPDATE TenPhieuIn SET bool_CheDoBaohanh = 1, int_GiaoDienBaoHanh = 0"));
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                DateTimePicker from = TestData.Find<DateTimePicker>(main, "fromDatePicker");
                DateTimePicker to = TestData.Find<DateTimePicker>(main, "toDatePicker");
                string[][] steps =
                {
                    new[] { "lblSalesTab label11", "" }, new[] { "lblStatusOff lblPanelOn", "" },
                    new[] { "lblWarrantyTab panelBHoverLabel", "tabControl03" }, new[] { "lblSalesTab label11", "" },
                };
                foreach (string[] step in steps)
                {
                    Open(main, step[0]);
                    if (step[1] != "")
                    {
                        TestData.Find<TabControl>(main, step[1]).SelectedIndex = 1;
                    }
                    Assert.True(from.Visible || step[0].Contains("lblPanelOn"), step[0]);
                    Assert.True(to.Visible || step[1] != "", step[0]);
                }
            }
            finally
            {
                main.Close();
            }
        }

        // The goods-in slip hands its supplier name, phone and address boxes to KhachHang_Auto and saves the code box:
        // each has, in front of it on its row, the label of what it holds.
        [Fact]
        public void TheGoodsInSupplierBoxesAreLabelledInFront()
        {
            TestData.NewDataFile();
            Form1 main = MainWindowTests.LogInAndOpen("admin", "admin");
            try
            {
                Open(main, "lblImportTab labelImportMainActive");
                string[] labels = new[] { "SaleCodeTextBox", "QuantityTextBox", "ExpiryTextBox", "StockTextBox" }
                    .Select(box => LabelInFront(TestData.Find<Control>(main, box))).ToArray();
                Assert.Equal(new[] { "Nhà cung cấp", "Điện thoại", "Địa chỉ", "Mã NCC" }, labels);
            }
            finally
            {
                main.Close();
            }
        }

        // A user's clicks on menu entries, in order (their field names, separated by spaces).
        private static void Open(Form1 main, string entries)
        {
            foreach (string entry in entries.Split(' '))
            {
                TestData.Click(TestData.Find<Control>(main, entry));
            }
        }

        private static string LabelInFront(Control box)
        {
            return box.Parent.Controls.OfType<Label>().Where(l => l.Visible && l.Right <= box.Left && l.Top < box.Bottom && box.Top < l.Bottom)
                .OrderBy(l => box.Left - l.Right).Select(l => l.Text).FirstOrDefault();
        }

        private static bool IsInput(Control control)
        {
            return control is TextBoxBase || control is ComboBox || control is DateTimePicker || control is ButtonBase || control is NumericUpDown;
        }

        // The visible controls under a screen; the parts of inputs and grids are not searched.
        private static IEnumerable<Control> Shown(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (!child.Visible)
                {
                    continue;
                }
                yield return child;
                if (!IsInput(child) && !(child is DataGridView))
                {
                    foreach (Control inner in Shown(child))
                    {
                        yield return inner;
                    }
                }
            }
        }

        // The part of a control on screen that its parents leave uncut.
        private static Rectangle OnScreen(Control control)
        {
            Rectangle shown = new Rectangle(control.Parent.PointToScreen(control.Location), control.Size);
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                shown.Intersect(parent.RectangleToScreen(parent.ClientRectangle));
            }
            return shown;
        }

        // Whether a is drawn above b: the branch of a comes before the branch of b in their common parent.
        private static bool DrawnAbove(Control a, Control b)
        {
            List<Control> branch = new List<Control>();
            for (Control c = b; c != null; c = c.Parent)
            {
                branch.Add(c);
            }
            while (!branch.Contains(a.Parent))
            {
                a = a.Parent;
            }
            Control common = a.Parent;
            return common.Controls.GetChildIndex(a) < common.Controls.GetChildIndex(branch[branch.IndexOf(common) - 1]);
        }

        // The faults on the screen's page and on each page of the tab controls inside it.
        private static IEnumerable<string> Faults(Control screen)
        {
            List<string> faults = PageFaults(screen).ToList();
            foreach (TabControl tabs in Shown(screen).OfType<TabControl>().ToList())
            {
                int shown = tabs.SelectedIndex;
                for (int i = 0; i < tabs.TabCount; i++)
                {
                    tabs.SelectedIndex = i;
                    faults.AddRange(PageFaults(screen).Select(f => tabs.TabPages[i].Text + ": " + f));
                }
                tabs.SelectedIndex = shown;
            }
            return faults;
        }

        private static IEnumerable<string> PageFaults(Control screen)
        {
            List<Control> shown = Shown(screen).ToList();
            foreach (Control input in shown.Where(IsInput))
            {
                Rectangle place = OnScreen(input);
                if (place.Size != input.Size)
                {
                    yield return input.Name + " is cut by its parents";
                }
                foreach (Control other in shown)
                {
                    if (other == input || other.Contains(input) || input.Contains(other))
                    {
                        continue;
                    }
                    bool covers = IsInput(other) || other is DataGridView
                        || (other is Panel && !(other is TabPage) || other is GroupBox) && DrawnAbove(other, input);
                    if (covers && OnScreen(other).IntersectsWith(place))
                    {
                        yield return input.Name + " and " + other.Name + " overlap";
                    }
                }
            }
        }
    }
}
