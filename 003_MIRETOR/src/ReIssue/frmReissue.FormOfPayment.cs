/*
 * Builds form-of-payment command text for a reissue form and checks the payment, refund and
 * passenger-type inputs. It also runs the host exchanges that apply the reissue, fill in refund
 * screens, update the fare build and compare taxes. UpdateReissueFop takes a screen reply by ref
 * and answers it, either with the FOP command or with the refund Y/N filled in. It pads each '@'
 * line to 63 characters, sends the text through clsFP, and fills and resends a refund-balance EMD
 * screen when one comes back. A notepad remark for an additional collection or a refund due is
 * then sent at once or kept in maddNpCmd. The combo handlers enable and clear the fields that
 * ValidateReissueFop later checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
	public partial class frmReissue : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns an empty string when the chosen item is not exactly "Cash", "Card" or "Invoice",
		/// since the match is case-sensitive on display text. Example for a card: code "XX", number
		/// "1234" and expiry March 2026 give "/FXX1234*D0326". "*I" plus the CVV and "*A" plus the
		/// approval code are added only when those boxes are non-empty.
		/// </summary>
		private string CreateEMDFopCommand()
		{
			try
			{
				string result = string.Empty;
				string text = string.Empty;
				string itemText = this.cmbEMDFop.GetItemText(this.cmbEMDFop.SelectedItem);
				string text2 = string.Empty;
				if (itemText == "Cash")
				{
					result = "/FS";
				}
				else if (itemText == "Card")
				{
					text2 = this.txtemdFopCardCode.Text + this.txtEMDFopCardNo.Text + "*D" + this.dtpEMDFopCardexp.Value.ToString("MMyy");
					if (this.txtEMDFopCVV.Text.Length > 0)
					{
						text2 = text2 + "*I" + this.txtEMDFopCVV.Text;
					}
					if (this.txtEMDFopAppCode.Text.Length > 0)
					{
						text2 = text2 + "*A" + this.txtEMDFopAppCode.Text;
					}
					result = "/F" + text2;
				}
				else if (itemText == "Invoice")
				{
					// The two invoice boxes are joined with no separator after "/FINV".
					result = "/FINV" + this.txtEMDInvoice1.Text + this.txtEMDInvoice2.Text;
				}
				return result;
			}
			catch (global::System.Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// On entry lstrResult holds the screen text to answer. It is replaced by the host's final
		/// reply only when the method returns true. Blank command text returns true without sending
		/// anything.
		/// </summary>
		private bool UpdateReissueFop(ref string lstrResult)
		{
			try
			{
				bool result;
				string text = string.Empty;
				string text2 = string.Empty;
				string text3 = string.Empty;
				// The default command is the incoming text followed by CreateFopCommand's output.
				// The refund branch below discards this and sends the incoming screen back
				// instead.
				text = lstrResult + this.CreateFopCommand();
				// The refund answer is written into the screen's unfilled "Y/N ·." field as N or
				// Y, and every "»" is removed before sending.
				if (this.grpRefund.Visible && (this.rdoRefundNo.Checked || this.rdoRefundYes.Checked))
				{
					text = lstrResult;
					if (this.rdoRefundNo.Checked)
					{
						text = text.Replace("Y/N ·.", "Y/N ·N");
					}
					else
					{
						text = text.Replace("Y/N ·.", "Y/N ·Y");
					}
					text = text.Replace("»", "").Trim();
				}
				string text4 = string.Empty;
				// The additional-collection remark wins over the refund remark when both groups
				// are visible.
				if (this.grpAddCollect.Visible)
				{
					text4 = string.Concat(new object[]
					{
						"NP.H**ADDCOLL - ",
						this.lblAddCollection.Tag,
						" for ticket no. ",
						this.mstrSelTktNo
					});
				}
				else if (this.grpRefund.Visible && this.rdoRefundYes.Checked)
				{
					// The amount is the first non-blank word after the third space-separated
					// piece, and the last piece is never taken. Example: "Refund due is 120.00
					// INR" splits into five words, and i=3 picks "120.00".
					string[] array = this.lblRefund.Text.Split(new char[]
					{
						' '
					});
					for (int i = 0; i < array.Length - 1; i++)
					{
						if (i > 2 && array[i].Trim() != "")
						{
							text4 = "NP.H**REFUND DUE - " + array[i] + " amount for ticket no. " + this.mstrSelTktNo;
							break;
						}
					}
				}
				if (text.Trim().Length > 0)
				{
					string text5 = string.Empty;
					// Each '@'-separated line is padded to 63 characters and the lines are joined
					// with no separator, so the host gets fixed-width rows. A line longer than 63
					// is kept whole, not cut.
					string[] array2 = text.Split(new char[]
					{
						'@'
					});
					for (int i = 0; i < array2.Length; i++)
					{
						string str = array2[i];
						text5 += str.PadRight(63);
					}
					// The reply keeps its fill-in fields ('·') and lines, as the refund screens below
					// are filled in and sent back.
					text2 = clsFP.SendCommandAndGetRefundResult(text5);
					// On a refund-balance EMD screen the three endorsement fields are overwritten
					// with the user's text. The text is padded with dots to the field widths 48,
					// 60 and 39 so the screen keeps its layout. The screen is then converted and
					// sent a second time.
					if (text2.Contains("*REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT*"))
					{
						text2 = text2.Replace("ENDORSEMENT ·................................................", "ENDORSEMENT ·" + this.txtRefundEnd1.Text.PadRight(48, '.'));
						text2 = text2.Replace("·............................................................", "·" + this.txtRefundEnd2.Text.PadRight(60, '.'));
						text2 = text2.Replace("·.......................................                     ", "·" + this.txtRefundEnd3.Text.PadRight(39, '.') + "                     ");
						text2 = text2.Replace("»", "").Trim();
						text2 = text2.Replace("»", "").Trim();
						text2 = clsCommon.ConvertGalileoTerminalFillInFormat(text2);
						text2 = clsFP.SendCommandAndGetRefundResult(text2);
					}
					// Success is recognised only by one of these three markers. Any other reply is
					// shown with '@' turned into line breaks and with runs of 57 dots removed,
					// because text3 is empty and pads to dots only.
					if (!text2.Contains("TICKET MODIFIERS UPDATED") && !text2.Contains("*ER REFUND DUE") && !text2.Contains("*REFUND BALANCE ELECTRONIC MISCELLANEOUS DOCUMENT"))
					{
						MessageBox.Show(text2.Trim().Replace("@", "\n").Replace(text3.PadRight(57, '.'), ""), this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else
					{
						// The "TICKET MODIFIERS UPDATED" message is shown only when
						// clsCommon.glbIsReissueAllowed is false.
						if (!clsCommon.glbIsReissueAllowed && text2.Contains("TICKET MODIFIERS UPDATED"))
						{
							MessageBox.Show("TICKET MODIFIERS UPDATED", this.constmsg, MessageBoxButtons.OK);
						}
						// If the reply contains "ER REFUND DUE", the remark is held in maddNpCmd
						// instead of being sent. An empty remark is also stored there, which
						// clears any earlier value.
						if (text4.Length > 0 && !text2.Contains("ER REFUND DUE"))
						{
							clsFP.SendCommand(text4);
						}
						else
						{
							this.maddNpCmd = text4;
						}
						lstrResult = text2;
						result = true;
					}
				}
				else
				{
					result = true;
				}
				return result;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the raw *FBTAX screen, which CheckTaxes then parses.
		/// </summary>
		private string readFBTax()
		{
			try
			{
				return clsFP.SendCommandAndGetResult("*FBTAX");
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sends "IR" and reads the fare build for mLastFareFileNo, falling back to plain "*FB"
		/// when a manual fares screen already exists. Each key/value pair from GetFBSegment becomes
		/// one command, e.g. key "1" and value "2" give "FBUNVB1/2+NVA1/2". The first UpdateFareTax
		/// failure returns false without SaveFare; otherwise SaveFare's result is returned.
		/// </summary>
		private bool UpdateNANBIssueTke()
		{
			try
			{
				string text = string.Empty;
				string text2 = string.Empty;
				string text3 = string.Empty;
				clsFP.SendCommand("IR");
				string text4 = clsFP.SendCommandAndGetResult("*FB" + this.mLastFareFileNo);
				if (text4.Contains("MANUAL FARES SCREEN ALREADY EXISTS"))
				{
					text4 = clsFP.SendCommandAndGetResult("*FB");
				}
				foreach (KeyValuePair<string, string> current in clsFP.GetFBSegment(text4))
				{
					text = current.Key;
					text2 = current.Value;
					text3 = string.Concat(new string[]
					{
						"FBUNVB",
						text,
						"/",
						text2,
						"+NVA",
						text,
						"/",
						text2
					});
					if (!this.UpdateFareTax(text3))
					{
						return false;
					}
				}
				return this.SaveFare();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Checks run in a fixed order. The first failure focuses the related control where there
		/// is one, shows a message and returns false. Later checks assume the earlier ones passed.
		/// </summary>
		private bool ValidateReissueFop()
		{
			try
			{
				bool result;
				if (this.grpAddCollect.Visible)
				{
					// A combo with nothing chosen gives "" (Mono's GetItemText throws on no item).
					string itemText = Convert.ToString(this.cmbFop1.SelectedItem).ToUpper();
					string itemText2 = Convert.ToString(this.cmbFop2.SelectedItem).ToUpper();
					if (itemText == "")
					{
						this.cmbFop1.Focus();
						MessageBox.Show("Please Enter FOP", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CASH" && this.txtFop1Cash.Text.Trim() == "")
					{
						this.txtFop1Cash.Focus();
						MessageBox.Show("Please Enter Cash Amount", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CARD" && (this.txtFop1CardCode.Text.Trim() == "" || this.txtFop1CardNo.Text.Trim() == "" || !this.dtpFop1Cardexp.Checked))
					{
						this.txtFop1CardCode.Focus();
						MessageBox.Show("Please Enter Card Details", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CASH" && itemText2 == "CASH")
					{
						this.cmbFop2.Focus();
						MessageBox.Show("Please Select Diffrent FOP2", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CARD" && itemText2 == "CASH" && this.txtFop1Cash.Text.Trim() == "")
					{
						this.txtFop1Cash.Focus();
						MessageBox.Show("Please Enter Card Amount", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText2 == "CASH" && this.txtFop2Cash.Text.Trim() == "")
					{
						this.txtFop2Cash.Focus();
						MessageBox.Show("Please Enter Cash Amount", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText2 == "CARD" && (this.txtFop2CardCode.Text.Trim() == "" || this.txtFop2CardNo.Text.Trim() == "" || !this.dtpFop2Cardexp.Checked))
					{
						this.txtFop2CardCode.Focus();
						MessageBox.Show("Please Enter Card Details", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CASH" && itemText2 == "CARD" && this.txtFop2Cash.Text.Trim() == "")
					{
						this.txtFop2Cash.Focus();
						MessageBox.Show("Please Enter Card Amount", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (itemText == "CARD" && itemText2 == "CARD")
					{
						this.txtFop2Cash.Focus();
						MessageBox.Show("Please Select Diffterent FOP", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else if (!this.chkAgreeAmount.Checked)
					{
						MessageBox.Show("Please select I agree to the above amounts", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else
					{
						result = true;
					}
				}
				else if (this.grpRefund.Visible && !this.rdoRefundYes.Checked && !this.rdoRefundNo.Checked)
				{
					MessageBox.Show("Please Select Refund Yes/No", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (!this.chkAgreeAmount.Checked && (this.grpAddCollect.Visible || this.grpRefund.Visible))
				{
					MessageBox.Show("Please select I agree to the above amounts", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else
				{
					result = true;
				}
				return result;
			}
			catch (global::System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Checks card code, then number, then whether the expiry picker is ticked. An unticked
		/// picker counts as a missing expiry even though it still shows a date.
		/// </summary>
		private bool ValidateOriginalFop()
		{
			try
			{
				bool result;
				if (this.txtOrgFopCCCode.Text.Trim() == "")
				{
					this.txtOrgFopCCCode.Focus();
					MessageBox.Show("Please Enter Credit Card Code", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (this.txtOrgFopCardNo.Text.Trim() == "")
				{
					this.txtOrgFopCardNo.Focus();
					MessageBox.Show("Please Enter Credit Card Number", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (!this.dtpOrgFopExp.Checked)
				{
					this.dtpOrgFopExp.Focus();
					MessageBox.Show("Please Enter Credit Card Expiry Date", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else
				{
					result = true;
				}
				return result;
			}
			catch (global::System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Every change first clears the FOP1 card fields and the second invoice box, hides the
		/// profile button and disables the saved-card combo. Fields are then re-enabled according
		/// to the chosen type.
		/// </summary>
		private void cmbFop1_SelectedIndexChanged(object sender, global::System.EventArgs e)
		{
			try
			{
				string itemText = this.cmbFop1.GetItemText(this.cmbFop1.SelectedItem);
				this.txtFop1CardCode.Text = "";
				this.txtFop1CardNo.Text = "";
				this.dtpFop1Cardexp.Text = "";
				this.txtFop1AppCode.Text = "";
				this.txtFop1CVV.Text = "";
				this.txtInvoice2.Text = "";
				this.txtFop1AppCode.Visible = true;
				this.cmbFop1CreditCard.Enabled = false;
				this.btnReissueProfile.Visible = false;
				if (itemText == "Cash")
				{
					this.txtFop1Cash.Enabled = true;
					this.txtFop1CardCode.Enabled = false;
					this.txtFop1CardNo.Enabled = false;
					this.dtpFop1Cardexp.Enabled = false;
					this.txtFop1AppCode.Enabled = false;
					this.txtFop1CVV.Enabled = false;
				}
				else if (itemText == "Card")
				{
					if (clsCommon.glbUAPIUserId != "")
					{
						this.btnReissueProfile.Visible = true;
					}
					this.txtFop1Cash.Enabled = true;
					this.txtFop1AppCode.Enabled = true;
					this.txtFop1CVV.Enabled = true;
					// With no saved cards in lstCreditCard, the manual card fields are enabled and
					// refilled from their Tag values. The expiry is refilled only when its Tag is
					// not null. With saved cards, only the saved-card combo is enabled.
					if (this.lstCreditCard.Count == 0)
					{
						this.txtFop1CardCode.Enabled = true;
						this.txtFop1CVV.Enabled = true;
						this.txtFop1CardNo.Enabled = true;
						this.dtpFop1Cardexp.Enabled = true;
						this.cmbFop1CreditCard.Visible = false;
						this.cmbCreditCard2.Visible = false;
						this.txtFop1CardCode.Text = Convert.ToString(this.txtFop1CardCode.Tag);
						this.txtFop1CardNo.Text = Convert.ToString(this.txtFop1CardNo.Tag);
						if (this.dtpFop1Cardexp.Tag != null)
						{
							this.dtpFop1Cardexp.Value = Convert.ToDateTime(this.dtpFop1Cardexp.Tag);
						}
						this.txtFop1AppCode.Text = Convert.ToString(this.txtFop1AppCode.Tag);
					}
					else
					{
						this.cmbFop1CreditCard.Enabled = true;
					}
					// This application mode keeps CVV and approval code disabled even for a card.
					if (clsCommon.GlbStrApp == "Post Issuance Facilitator")
					{
						this.txtFop1CVV.Enabled = false;
						this.txtFop1AppCode.Enabled = false;
					}
				}
				else if (itemText == "Invoice")
				{
					this.pnlFop1.Visible = false;
					this.txtInvoice1.Visible = true;
					this.txtInvoice2.Visible = true;
					this.txtInvoice1.BringToFront();
					this.txtFop1AppCode.Visible = false;
					this.txtFop1CVV.Visible = false;
					this.cmbFop1CreditCard.Visible = false;
				}
				// Any choice other than Invoice, including an empty one, restores the FOP1 panel,
				// hides the invoice boxes and enables FOP2. Invoice disables the whole FOP2 panel.
				if (itemText != "Invoice")
				{
					this.pnlFop2.Enabled = true;
					this.pnlFop1.Visible = true;
					this.txtFop1CVV.Visible = true;
					this.txtInvoice1.Visible = false;
					this.txtInvoice2.Visible = false;
					if (this.lstCreditCard.Count > 0)
					{
						this.cmbFop1CreditCard.Visible = true;
					}
				}
				else
				{
					this.pnlFop2.Enabled = false;
				}
			}
			catch (global::System.Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Works like the FOP1 handler, but card fields are not refilled from Tag values and CVV is
		/// not touched.
		/// </summary>
		private void cmbFop2_SelectedIndexChanged(object sender, global::System.EventArgs e)
		{
			try
			{
				string itemText = this.cmbFop2.GetItemText(this.cmbFop2.SelectedItem);
				this.txtFop2CardCode.Text = "";
				this.txtFop2CardNo.Text = "";
				this.dtpFop2Cardexp.Text = "";
				this.txtFop2AppCode.Text = "";
				this.cmbCreditCard2.Enabled = false;
				this.pnlFop2.Enabled = true;
				if (itemText == "Cash")
				{
					this.txtFop2Cash.Enabled = true;
					this.txtFop2CardCode.Enabled = false;
					this.txtFop2CardNo.Enabled = false;
					this.dtpFop2Cardexp.Enabled = false;
					this.txtFop2AppCode.Enabled = false;
				}
				else if (itemText == "Card")
				{
					this.txtFop2Cash.Enabled = true;
					this.txtFop2AppCode.Enabled = true;
					if (this.lstCreditCard.Count == 0)
					{
						this.txtFop2CardCode.Enabled = true;
						this.txtFop2CardNo.Enabled = true;
						this.dtpFop2Cardexp.Enabled = true;
					}
					else
					{
						this.cmbCreditCard2.Enabled = true;
					}
				}
				else if (itemText == "")
				{
					this.txtFop2Cash.Enabled = false;
					this.txtFop2CardCode.Enabled = false;
					this.txtFop2CardNo.Enabled = false;
					this.dtpFop2Cardexp.Enabled = false;
					this.txtFop2AppCode.Enabled = false;
					this.txtFop2Cash.Text = "";
					this.txtFop1Cash.Text = Convert.ToString(Convert.ToDouble(this.lblAddCollection.Tag));
				}
			}
			catch (global::System.Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void grpRefund_Enter(object sender, global::System.EventArgs e)
		{
		}

		private void chkAgreeAmount_CheckedChanged(object sender, global::System.EventArgs e)
		{
		}

		/// <summary>
		/// Index 0 of cmbPTC is the "not chosen" entry. The four listed PTC texts require an age.
		/// An age of "0" or "00" is refused for any PTC, while other age text is accepted as it
		/// stands.
		/// </summary>
		internal bool ValidatePTC()
		{
			try
			{
				bool result;
				string text = this.txtAge.Text.Trim();
				string text2 = this.cmbPTC.SelectedItem.ToString();
				if (this.cmbPTC.SelectedIndex == 0)
				{
					MessageBox.Show("Please Select Use PTC", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (this.cmbPTC.SelectedIndex != 0 && (text2 == "STU-Student" || text2 == "YTH-Youth confirmed" || text2 == "SRC-Senior Citizen" || text2 == "CNN-Accompanied child") && text == "")
				{
					MessageBox.Show("Age is Mandatory for This PTC", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (this.cmbPTC.SelectedIndex != 0 && (text2 == "STU-Student" || text2 == "YTH-Youth confirmed" || text2 == "SRC-Senior Citizen" || text2 == "CNN-Accompanied child") && (text == "0" || text == "00"))
				{
					MessageBox.Show("Please Enter Valid Age", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					result = false;
				}
				else if (text != "")
				{
					if (text == "0" || text == "00")
					{
						MessageBox.Show("Please Enter Valid Age", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						result = false;
					}
					else
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
				return result;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Reads the fare build, using the same manual-screen fallback as UpdateNANBIssueTke, then
		/// parses the *FBTAX screen into a list of taxes. It returns whether the added taxes appear
		/// there with the same code and amount.
		/// </summary>
		private bool CheckTaxes(List<Tax> addedTaxes)
		{
			bool result;
			try
			{
				string text = clsFP.SendCommandAndGetResult("*FB" + this.mLastFareFileNo);
				if (text.Contains("MANUAL FARES SCREEN ALREADY EXISTS"))
				{
					text = clsFP.SendCommandAndGetResult("*FB");
				}
				string text2 = this.readFBTax();
				// When the "@     1" marker is found, parsing starts there, so the header lines
				// above it are skipped.
				int num = text2.IndexOf("@     1");
				if (num > -1)
				{
					text2 = text2.Substring(num);
				}
				string[] array = text2.Split(new char[]
				{
					'@'
				}, StringSplitOptions.RemoveEmptyEntries);
				List<Tax> list = new List<Tax>();
				for (int i = 0; i < array.Length; i++)
				{
					// A line with exactly four '/' characters ends the tax table.
					int num2 = array[i].Count((char slash) => slash == '/');
					if (num2 == 4)
					{
						break;
					}
					string[] array2 = array[i].Split(new char[]
					{
						' '
					}, StringSplitOptions.RemoveEmptyEntries);
					// Only lines longer than 6 characters whose characters 4–5 pass isNumeric are
					// read as tax lines.
					if (array[i].Length > 6 && this.isNumeric(array[i].Substring(4, 2)))
					{
						bool flag = false;
						bool flag2 = false;
						bool flag3 = false;
						Tax tax = default(Tax);
						// The first numeric token becomes TaxNo and the second TaxAmt. The first
						// two-character token that is not taken as numeric becomes TaxCode. A
						// token containing "...." ends the line.
						for (int j = 0; j < array2.Length; j++)
						{
							string text3 = array2[j];
							if (this.isNumeric(text3) && !flag3)
							{
								tax.TaxNo = Convert.ToInt32(text3);
								flag3 = true;
							}
							else if (this.isNumeric(text3) && !flag2)
							{
								tax.TaxAmt = text3;
								flag2 = true;
							}
							else if (text3.Length == 2 && !flag)
							{
								tax.TaxCode = text3;
								flag = true;
							}
							if (text3.Contains("...."))
							{
								break;
							}
							// TaxNo is an int, so its string is never blank, and a record is added
							// once amount and code are both set. The flags then reset, so one line
							// can yield several taxes. For example, "1 150 YQ 2 40 IN" gives
							// (1,150,YQ) and (2,40,IN).
							if (!string.IsNullOrWhiteSpace(Convert.ToString(tax.TaxNo)) && !string.IsNullOrWhiteSpace(Convert.ToString(tax.TaxAmt)) && !string.IsNullOrWhiteSpace(Convert.ToString(tax.TaxCode)))
							{
								list.Add(tax);
								flag = false;
								flag2 = false;
								flag3 = false;
								tax = default(Tax);
							}
						}
					}
				}
				// Pairs are joined on tax code, ignoring case, and kept only when the amount
				// strings are equal exactly, so "40" and "40.00" do not match.
				var matchedTaxes = addedTaxes.Join(list, (Tax x) => x.TaxCode, (Tax y) => y.TaxCode, (Tax x, Tax y) => new
				{
					x = x,
					y = y
				}, StringComparer.InvariantCultureIgnoreCase).Where(pair => pair.x.TaxAmt == pair.y.TaxAmt);
				// The check passes when either list is empty. Otherwise the number of matched
				// pairs must equal addedTaxes.Count. For example, added YQ 150 and IN 40 against
				// read YQ 150 and IN 45 give one match out of two, so the check fails.
				result = ((addedTaxes.Count <= 0 || list.Count <= 0) || (matchedTaxes.Any() && addedTaxes.Count == matchedTaxes.Count()));
				if (!result)
				{
					MessageBox.Show("Fare build mask not updated", this.constmsg, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// On failure a message is shown and the refresh button is clicked from code.
					this.btnRefresh.PerformClick();
				}
			}
			catch
			{
				throw;
			}
			return result;
		}
	}
}
