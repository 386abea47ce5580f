/*
 * Adjusts the main window when it loads, according to a remote-report flag, a licence state and a
 * role string. OnFormLoad first decides whether to lock the UI: DisableAllControls is called for
 * the "ban_hang" remote flag or for licence states 3 and 4, after the trial timestamp file may
 * have been checked. It then records the current time text, starts two worker threads, runs
 * hide_all_control_manage, may embed warrantyForm in a tab, and finishes with InitializeMainForm.
 * ApplyRoleVisibility hides controls, removes menu items by position and moves controls to fill
 * the gaps, depending on str_quanlybanhang.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace Quanlybanhang
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void ApplyRoleVisibility()
		{
			// The path is relative to the current directory. RemoveAt shifts later items down, so
			// two RemoveAt(9) calls remove the items first at 9 and 10; a menu with fewer items
			// throws ArgumentOutOfRangeException.
			if (!File.Exists(@"hang\interface_default.dll"))
			{
				contextMenu01.Items.RemoveAt(9);
				contextMenu01.Items.RemoveAt(9);
			}
			// Any role value other than the three checked here leaves the layout unchanged.
			if (Form1.str_quanlybanhang == "admin")
			{
				comboBox06.Hide();
				comboBox07.Hide();
				
				panel03.Hide();
				panel02.Hide();
			}
			else if (Form1.str_quanlybanhang == "ban_hang" || Form1.str_quanlybanhang == "ban_hang_va_nhap_kho")
			{
				label10.Hide();
				label13.Hide();
				label17.Hide();
				label16.Hide();
				comboBox02.Hide();
				comboBox05.Hide();

				// Each pair removes the items first at 2 and 3, and each run of four RemoveAt(0)
				// calls removes the first four items. On contextMenu01, indexes 1 and 2 sit below
				// the earlier removal at 9, so that removal does not shift them.
				salesReportMenu.Items.RemoveAt(2);
				salesReportMenu.Items.RemoveAt(2);
				contextMenuImportOrders.Items.RemoveAt(2);
				contextMenuImportOrders.Items.RemoveAt(2);
				contextMenu03.Items.RemoveAt(0);
				contextMenu03.Items.RemoveAt(0);
				contextMenu03.Items.RemoveAt(0);
				contextMenu03.Items.RemoveAt(0);
				contextMenuSuppliers.Items.RemoveAt(0);
				contextMenuSuppliers.Items.RemoveAt(0);
				contextMenuSuppliers.Items.RemoveAt(0);
				contextMenuSuppliers.Items.RemoveAt(0);
				contextMenu01.Items.RemoveAt(1);
				contextMenu01.Items.RemoveAt(1);
				contextMenu06.Items.RemoveAt(1);
				contextMenu06.Items.RemoveAt(1);
				balanceBox.Hide();
				lblSaReportPaid.Hide();
				nameTextBox.Hide();
				lblSaReportDebt.Hide();

				// The grid grows 30 pixels into the space of the hidden boxes, and the controls
				// below it move down the same 30 so their gap to the grid stays the same.
				SalesDetailGrid.Size = new Size(SalesDetailGrid.Size.Width, SalesDetailGrid.Size.Height + 30);
				salesReportPrintButton.Location = new Point(salesReportPrintButton.Location.X, salesReportPrintButton.Location.Y + 30);
				lblSaReportTotal.Location = new Point(lblSaReportTotal.Location.X, lblSaReportTotal.Location.Y + 30);
				codeTextBox2.Location = new Point(codeTextBox2.Location.X, codeTextBox2.Location.Y + 30);

				balanceTextBox.Hide();
				label33.Hide();
				amountPaidBox.Hide();
				label35.Hide();
				
				// The same 30-pixel growth and shift as above, applied to the import orders
				// layout.
				ImportOrdersGrid.Size = new Size(ImportOrdersGrid.Size.Width, ImportOrdersGrid.Size.Height + 30);
				button14.Location = new Point(button14.Location.X, button14.Location.Y + 30);
				label34.Location = new Point(label34.Location.X, label34.Location.Y + 30);
				creditTextBox.Location = new Point(creditTextBox.Location.X, creditTextBox.Location.Y + 30);
				
				comboBox01.Hide();
				panel04.Hide();
				comboBox03.Hide();
				panel01.Hide();
				comboBox12.Hide();
				// The four labels share one position.
				label29.Location = new Point(384, 6);
				label30.Location = new Point(384, 6);
				label31.Location = new Point(384, 6);
				label32.Location = new Point(384, 6);
				// The combined role gets every change above plus a further reduced sales layout.
				if (Form1.str_quanlybanhang == "ban_hang_va_nhap_kho")
				{
					tabControl01.Hide();
					label04.Hide();
					// Collapsing Panel1 gives the split container's whole area to Panel2.
					salesLeftSplit.Panel1Collapsed = true;
					label24.Hide();
					comboBox11.Hide();

					// The text is set before the box is hidden, so the box keeps this value while
					// invisible.
					ProductNameTextBox.Text = global::Resources.StringPool.ReadString(66098);

					lblSaCustName.Hide();
					lblSaCustCode.Hide();
					lblSaCustPhone.Hide();
					lblSaCustAddress.Hide();
					ProductCodeTextBox.Hide();
					ProductNameTextBox.Hide();
					UnitTextBox.Hide();
					DiscountTextBox.Hide();
					codeComboBox.Hide();
					NameComboBox.Hide();
					PrimaryDetailCombo.Hide();

					// Quantity, price and promotion fields move to one row at fixed coordinates,
					// and NameTextBox and comboBox04 share the same spot.
					lblSaQty.Location = new Point(0, 5);
					NameTextBox.Location = new Point(33, 3);
					comboBox04.Location = new Point(33, 3);
					lblSaPrice.Location = new Point(116, 5);
					PriceTextBox.Location = new Point(184, 3);
					lblSaPromo.Location = new Point(303, 5);
					BrandTextBox.Location = new Point(357, 3);

					CartGrid.Location = new Point(3, 34);
					CartGrid.Size = new Size(507, 262);

					label15.Hide();
					label12.Hide();

					label11.Location = new Point(136, 6);
					label14.Location = new Point(136, 6);
					
					checkBox05.Hide();
					checkBox01.Hide();
					checkBox04.Text = global::Resources.StringPool.ReadString(66109);
					// Order matters: checkBox02 takes checkBox04's old position before checkBox04
					// moves. Hidden controls keep their Location, so checkBox01 and checkBox05
					// still serve as anchors, offset by 8 and 10 pixels.
					checkBox02.Location = new Point(checkBox04.Location.X - 5, checkBox04.Location.Y);
					checkBox04.Location = new Point(checkBox01.Location.X+8, checkBox01.Location.Y);
					checkBox03.Location = new Point(checkBox05.Location.X + 10, checkBox05.Location.Y);
					
					label18.Hide();
					label19.Hide();
					label15.Hide();
					label12.Hide();

					label29.Location = new Point(260, 6);
					label30.Location = new Point(260, 6);

					tertiaryButton.Hide();
					tertiaryDetailButton.Hide();
					secondaryButton.Hide();
					secondaryDetailButton.Hide();
					pnlWReceiveTabs.Hide();
					// The tab control moves up and grows 57 pixels over the space left by the
					// hidden receive tabs panel.
					tabControl02.Location = new Point(-7, 2);
					tabControl02.Size = new Size(tabControl02.Size.Width, tabControl02.Size.Height + 57);
				}
				
			}
			
		}

		/// <summary>
		/// Disables button36, the context menus and a fixed set of buttons so the form stays
		/// viewable but cannot act.
		/// </summary>
		private void DisableAllControls()
		{
			button36.Enabled = false;
			contextMenuImportOrders.Enabled = false;
			salesReportMenu.Enabled = false;
			salesCartMenu.Enabled = false;
			contextMenuCashEntries.Enabled = false;
			contextMenu06.Enabled = false;
			contextMenu01.Enabled = false;
			contextMenu03.Enabled = false;
			contextMenuSuppliers.Enabled = false;
			contextMenuReceipt.Enabled = false;
			button20.Enabled = false;
			button22.Enabled = false;
			button09.Enabled = false;
			button21.Enabled = false;
			button17.Enabled = false;
			button19.Enabled = false;
			button18.Enabled = false;
			button07.Enabled = false;
			button08.Enabled = false;
			button06.Enabled = false;
			btnWReceiveSave.Enabled = false;
			button24.Enabled = false;
			button31.Enabled = false;
			btnWSendSave.Enabled = false;
			button33.Enabled = false;
			button32.Enabled = false;
			button15.Enabled = false;
			button16.Enabled = false;
			button28.Enabled = false;
			button30.Enabled = false;
			button29.Enabled = false;
			button13.Enabled = false;
			button12.Enabled = false;
			button11.Enabled = false;
			button01.Enabled = false;
			button02.Enabled = false;
			button25.Enabled = false;
			button27.Enabled = false;
			button26.Enabled = false;
			button04.Enabled = false;
			button05.Enabled = false;
			button03.Enabled = false;
			button35.Enabled = false;
		}

		private void OnFormLoad(object sender, System.EventArgs e)
		{
            // With this remote-report flag the controls are disabled and the licence checks are
            // skipped.
            if (Form1.str_BaoCaoTuXa == "ban_hang")
            {
                DisableAllControls();
            }
            else
            { 
                
                // Neu la dung thu
                if (int_BanQuyen == 3 || int_BanQuyen == 4)
                {
                    display_thoi_gian();
                    try
                    {
                        // Substring(0, 3) keeps the drive root, for example "C:\" from
                        // "C:\App\bin", so the file is read from the drive's root. Only its first
                        // line is used, as a date text.
                        StreamReader sr2 = new StreamReader(System.IO.Directory.GetCurrentDirectory().Substring(0, 3) + @"\regedit_time_test.kinh");
                        statusText = sr2.ReadLine();
                        sr2.Close();
                        // TimeSpan.Days truncates toward zero. A stored time 36 hours before now
                        // gives -1 and takes this branch, while 12 hours before gives 0 and does
                        // not.
                        if ((Convert.ToDateTime(statusText) - Convert.ToDateTime(String.Format("{0:dd/MM/yyyy,hh:mm:ss}", DateTime.Now))).Days < 0)
                        {
                            // The stored date and registration code are folded into a command
                            // string sent through ExecuteUpdateWithCount, and the state is set to
                            // 3.
                            statusText = "Script_user:" + statusText + ",LICENSED_TO:" + static_str_MaDangKi + ",0000";
                            int_BanQuyen = 3;
                            dataAccess.ExecuteUpdateWithCount(statusText);
                        }
                    }
                    catch { }
                    if (int_BanQuyen == 3 || int_BanQuyen == 4)
                    {
                        DisableAllControls();
                    }
                        
                }
                else if (int_BanQuyen == 5) // Phiên bản miễn phí
                { 
                    // This branch shows the message and then blocks on the modal GioiThieu dialog,
                    // without disabling controls.
                    ShowMessageDialog("Phiên bản miễn phí của bạn đã hết hạn, xin mời liên hệ 1900 0000 hoặc 090 000 0000 hoặc ban có thể đặt mua tại \r\n https://store.example/QuanLyBanHang/QuanLyBanMayTinh/ Xin cảm ơn" + NgayHetHan + global::Resources.StringPool.ReadString(1374), "Thông báo", "", "", "", "", global::Resources.StringPool.ReadString(2203), 450, 160, false);
                    GioiThieu gt = new GioiThieu();
                    gt.ShowDialog();
                }
            }
            string todayString = String.Format("{0:dd/MM/yyyy,hh:mm:ss}", DateTime.Now);
            currentDateText = todayString;
            
           
            // New threads are foreground by default, so unless they finish they keep the process
            // running after the window closes.
            threadPrimary = new Thread(updateNhacNho);
            threadPrimary.Start();
            threadBackup = new Thread(updateThanhToan);
            threadBackup.Start();
            
            
            
            hide_all_control_manage();
            if (Form1.bool_CheDoBaohanh == true)
            {
                if (Form1.static_str_user_nhom != global::Resources.StringPool.ReadString(6514))
                {
                    comboBox13.Enabled = false;
                }
                // SelectedIndex must be within the combo's item range or it throws, and setting it
                // can raise SelectedIndexChanged.
                comboBox13.SelectedIndex = Form1.int_GiaoDienBaoHanh;
                if (Form1.int_GiaoDienBaoHanh == 0)
                {
                    // A form must have TopLevel set to false before it can be added to a control
                    // collection. The x value centres it, for example (800 - 600) / 2 = 100, at a
                    // fixed y of 80.
                    warrantyForm.Text = "";
                    warrantyForm.TopLevel = false;
                    tabControl03.TabPages[0].Controls.Add(warrantyForm);
                    warrantyForm.Location = new Point((tabControl03.Width - warrantyForm.Width) / 2, 80);
                    warrantyForm.Show();
                    warrantyForm.button_luu.Hide();
                    // A control has one parent, so adding button36 to panel1 removes it from its
                    // old container. Here it takes the place of the hidden save button.
                    warrantyForm.panel1.Controls.Add(button36);
                    button36.Location = new Point(warrantyForm.button_luu.Location.X, warrantyForm.button_luu.Location.Y);

                }

            }
            // Main initialisation runs last, after the licence and warranty setup.
            InitializeMainForm();
		}
	}
}
