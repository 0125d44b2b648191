/*
 * Builds an order entry window on the library's FormMultiple base, opened with form code ORDER in
 * add mode, with labelled customer, date and amount inputs, a label showing the amount in words,
 * and a save button. Each edit of the amount refreshes the words label, and the save button calls
 * the base form's SetData. The overrides below supply the input check, the prompt after a
 * successful add and the clearing of inputs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brisalin.WinForm.Controls.Example
{
    /// <summary>
    /// An order entry form built on FormMultiple with a few of the library's controls.
    /// </summary>
    public class OrderForm : FormMultiple
    {
        private readonly TxtTextBox txtCustomer = new TxtTextBox { CDItemName = "客户", MustInput = true, Location = new Point(90, 12) };
        private readonly DtpDate dtpOrderDate = new DtpDate { CDItemName = "日期", MustInput = true, Location = new Point(90, 42) };
        /// <summary>
        /// DNumber(10, 2) allows ten integer digits and two decimals, so at most 9999999999.99.
        /// </summary>
        private readonly TxtMoney txtAmount = new TxtMoney { Number = new DNumber(10, 2), Location = new Point(90, 72) };
        private readonly LblLabel lblWords = new LblLabel { Location = new Point(90, 102) };
        private readonly BtnButton btnSave = new BtnButton { Text = "保存", Location = new Point(90, 130) };

        public OrderForm() : base("ORDER")
        {
            Text = "订单";
            FormType = FormType.Add;
            pnlBack.Controls.Add(new LblLabel { Text = "客户", MustInput = true, Location = new Point(12, 15) });
            pnlBack.Controls.Add(new LblLabel { Text = "日期", MustInput = true, Location = new Point(12, 45) });
            pnlBack.Controls.Add(new LblLabel { Text = "金额", Location = new Point(12, 75) });
            pnlBack.Controls.AddRange(new Control[] { txtCustomer, dtpOrderDate, txtAmount, lblWords, btnSave });
            txtAmount.TextChanged += (s, e) => lblWords.Text = txtAmount.GetAmoutInWords();
            btnSave.Click += (s, e) => SetData();
        }

        protected override bool CheckInputData()
        {
            // The non-short-circuit & runs both checks even when the first fails, so each control
            // gets its own error state.
            return txtCustomer.ValidateData() & dtpOrderDate.ValidateData();
        }

        protected override bool ShowMessageOnAddSucceed()
        {
            // Returns true only when the user answers Yes.
            return MessageBox.Show(this, "已保存。继续新增吗？", Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public override void ClearConditions()
        {
            txtCustomer.ClearValue();
            dtpOrderDate.ClearValue();
            txtAmount.ClearValue();
        }

        [STAThread]
        private static void Main()
        {
            Application.Run(new OrderForm());
        }
    }
}
