/*
 * Tests the ucTransaction plug-in from outside, through a real WinForms form, grid and
 * transaction. CreatePlugin wires SettingsAction to a string the test keeps in memory and counts
 * saves in _Saves. ShowTransactionForm puts the grid and the plug-in on a shown form and hands
 * both to the plug-in. The tests then add lines to the transaction's DataTable and check the
 * grid's row colours and the plug-in's Visible. The settings tests read and write the stored XML
 * string directly, and Dispose closes the form each test creates.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IBS_DAL;
using J2;
using J2BasePI;
using Xunit;

namespace HighlightDuplicateRows_PI.Tests
{
    public class ucTransactionTests : IDisposable
    {
        private string _StoredSetting = "";
        private int _Saves = 0;
        private Form _Form = new Form();
        private Transaction2 _oTransaction = new Transaction2();
        private myDataGridView _oGrid = new myDataGridView();

        // Joins the plug-in as the host does: it hands out and stores the "General" setting through SettingsAction.
        private ucTransaction CreatePlugin(string storedSetting)
        {
            this._StoredSetting = storedSetting;
            ucTransaction oPlugin = new ucTransaction();
            oPlugin.SettingsAction += (sender, e) =>
            {
                // Every get and save must use the setting name General. Any other name fails the
                // test inside the plug-in's own call.
                Assert.Equal("General", e.SettingName);
                if (e.SettingAction == PluginSettingsEventArgs.enumSettingAction.GetSetting)
                {
                    e.SettingValue = this._StoredSetting;
                }
                else
                {
                    this._StoredSetting = e.SettingValue;
                    this._Saves++;
                }
            };
            return oPlugin;
        }

        // A shown transaction form: the grid of the transaction's lines with the plug-in on it.
        private ucTransaction ShowTransactionForm()
        {
            ucTransaction oPlugin = this.CreatePlugin("");
            // The columns are made by hand and the new row is turned off, so grid row i is always
            // transaction line i and IsHighlighted can index rows directly.
            this._oGrid.AutoGenerateColumns = false;
            this._oGrid.AllowUserToAddRows = false;
            // Only the item code is bound. Description stays in the table but has no column.
            this._oGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colItemCode", DataPropertyName = "ItemCode" });
            this._Form.Controls.Add(this._oGrid);
            this._Form.Controls.Add(oPlugin);
            this._oGrid.DataSource = this._oTransaction.TransactionLines;
            oPlugin.oGrid = this._oGrid;
            oPlugin.oTransaction = this._oTransaction;
            // The form is shown so that the grid is bound and fills its rows from the table as
            // lines arrive.
            this._Form.Show();
            return oPlugin;
        }

        private void AddLines(params object[] itemCodes)
        {
            foreach (object oItemCode in itemCodes)
            {
                // One value fills ItemCode, the first column, and leaves Description as DBNull.
                this._oTransaction.TransactionLines.Rows.Add(oItemCode);
            }
        }

        private bool IsHighlighted(int intRow)
        {
            // Any back colour other than Color.Empty counts as highlighted.
            return this._oGrid.Rows[intRow].DefaultCellStyle.BackColor != Color.Empty;
        }

        public void Dispose()
        {
            this._Form.Dispose();
        }

        [Fact]
        public void RepeatedItemCodesAreHighlightedUntilTheyDifferAgain()
        {
            ucTransaction oPlugin = this.ShowTransactionForm();

            // A and a share a key, so the default settings ignore case. Rows 0 and 2 are marked
            // and B is not.
            this.AddLines("A", "B", "a");

            Assert.True(this.IsHighlighted(0));
            Assert.False(this.IsHighlighted(1));
            Assert.True(this.IsHighlighted(2));
            // Visible follows whether any row is highlighted, as this test and the following ones
            // show.
            Assert.True(oPlugin.Visible);

            // The line stays in edit, as while the user types in it: only the grid's CellValueChanged tells the plug-in.
            ((DataRowView)this._oGrid.Rows[2].DataBoundItem).BeginEdit();
            // Setting the cell raises the grid's CellValueChanged. Rows 0 and 2 now hold A and C,
            // so no key repeats.
            this._oGrid.Rows[2].Cells["colItemCode"].Value = "C";

            Assert.False(this.IsHighlighted(0));
            Assert.False(this.IsHighlighted(2));
            Assert.False(oPlugin.Visible);
        }

        [Fact]
        public void DeletingADuplicateLineClearsTheOther()
        {
            ucTransaction oPlugin = this.ShowTransactionForm();
            this.AddLines("A", "A");
            Assert.True(this.IsHighlighted(0));

            // Removing row 1 leaves A alone, so row 0 is cleared and the plug-in hides.
            this._oTransaction.TransactionLines.Rows.RemoveAt(1);

            Assert.False(this.IsHighlighted(0));
            Assert.False(oPlugin.Visible);
        }

        [Fact]
        public void OnlyTheTransactionNowOnTheFormIsFollowed()
        {
            ucTransaction oPlugin = this.ShowTransactionForm();
            Transaction2 oNext = new Transaction2();
            oNext.TransactionLines.Rows.Add("B");
            oNext.TransactionLines.Rows.Add("B");
            // The grid and the plug-in both move to oNext, which already holds two B lines that
            // nothing has checked yet.
            this._oGrid.DataSource = oNext.TransactionLines;
            oPlugin.oTransaction = oNext;

            // A change to the transaction that was on the form before checks nothing.
            this.AddLines("A");
            // Row 0 now shows oNext's first B, still unmarked, because only the old table changed.
            Assert.False(this.IsHighlighted(0));

            oNext.TransactionLines.Rows.Add("C");
            // Adding C to oNext starts a check, which finds the two B lines and marks row 0.
            Assert.True(this.IsHighlighted(0));

            // The plug-in is left without a transaction before Dispose runs.
            oPlugin.oTransaction = null;
        }

        [Fact]
        public void BlankItemCodesAreNoDuplicates()
        {
            ucTransaction oPlugin = this.ShowTransactionForm();

            // DBNull.Value and the empty string both read as empty text, so under the default
            // settings none of the three blank lines is counted.
            this.AddLines("", DBNull.Value, "");

            Assert.False(this.IsHighlighted(0));
            Assert.False(this.IsHighlighted(2));
            Assert.False(oPlugin.Visible);
        }

        [Fact]
        public void StoredSettingsAreReadAndAnEmptyValueGivesTheDefaults()
        {
            Assert.True(this.CreatePlugin("").Enabled);
            // An empty stored value gives Enabled true and SortOrder 100.
            Assert.Equal(100, this.CreatePlugin("").SortOrder);

            ucTransaction oPlugin = this.CreatePlugin("<clsPluginSettings><Enabled>false</Enabled><SortOrder>7</SortOrder></clsPluginSettings>");

            Assert.False(oPlugin.Enabled);
            Assert.Equal(7, oPlugin.SortOrder);
        }

        [Fact]
        public void SettingsThatCannotBeHadEndInTheCodesOwnException()
        {
            // Even reading Enabled needs the settings. With no SettingsAction handler it throws a
            // plain Exception.
            Exception oUnhandled = Assert.Throws<Exception>(() => new ucTransaction().Enabled);
            Assert.Equal("Event 'SettingsAction' is not handled!", oUnhandled.Message);

            ucTransaction oPlugin = new ucTransaction();
            // A handler that sets no value leads to a different message.
            oPlugin.SettingsAction += (sender, e) => { };
            Exception oNoValue = Assert.Throws<Exception>(() => oPlugin.Enabled);
            Assert.Equal("Could not get Settings for this Plugin!", oNoValue.Message);
        }

        [Theory]
        [InlineData(enumLedger.ltrCustomer, enumSubLedger.ltsInvoice, "ShowInSalesTransactions")]
        [InlineData(enumLedger.ltrCustomer, enumSubLedger.ltsDelivery, "ShowInSalesDeliveryTransactions")]
        [InlineData(enumLedger.ltrCustomer, enumSubLedger.ltsOrder, "ShowInSalesOrderTransactions")]
        [InlineData(enumLedger.ltrSupplier, enumSubLedger.ltsInvoice, "ShowInPurchaseTransactions")]
        [InlineData(enumLedger.ltrSupplier, enumSubLedger.ltsDelivery, "ShowInPurchaseDeliveryTransactions")]
        [InlineData(enumLedger.ltrSupplier, enumSubLedger.ltsOrder, "ShowInPurchaseOrderTransactions")]
        public void EachFormShowsThePluginUnlessItsFlagIsFalse(enumLedger Ledger, enumSubLedger SubLedger, string strFlag)
        {
            // With the default settings, each of the six ledger and sub-ledger pairs shows the
            // plug-in.
            Assert.True(this.CreatePlugin("").ShowUserControl(Ledger, SubLedger));

            // The XML sets just one flag to false. Elements it leaves out keep their defaults, so
            // only this form is affected.
            ucTransaction oPlugin = this.CreatePlugin("<clsPluginSettings><" + strFlag + ">false</" + strFlag + "></clsPluginSettings>");

            Assert.False(oPlugin.ShowUserControl(Ledger, SubLedger));
        }

        [Theory]
        [InlineData(enumLedger.ltrCustomer, (enumSubLedger)99)]
        [InlineData(enumLedger.ltrSupplier, (enumSubLedger)99)]
        [InlineData((enumLedger)99, enumSubLedger.ltsInvoice)]
        public void OtherFormsDoNotShowThePlugin(enumLedger Ledger, enumSubLedger SubLedger)
        {
            Assert.False(this.CreatePlugin("").ShowUserControl(Ledger, SubLedger));
        }

        [Fact]
        public void EditedSettingsAreSavedOnlyWhenNotCancelled()
        {
            ucTransaction oPlugin = this.CreatePlugin("");
            Assert.True(oPlugin.ShowUserControl(enumLedger.ltrCustomer, enumSubLedger.ltsOrder));
            // This handler leaves Cancel untouched and nothing is saved, so the plug-in must raise
            // the event with Cancel already set.
            oPlugin.PropertyGridSettings += (sender, e) => { };
            oPlugin.EditSettings();
            Assert.Equal(0, this._Saves);

            // Both handlers run on the next call. This one edits the settings object passed as
            // sender and clears Cancel, which lets the save go ahead.
            oPlugin.PropertyGridSettings += (sender, e) =>
            {
                ((clsPluginSettings)sender).ShowInSalesOrderTransactions = false;
                e.Cancel = false;
            };
            oPlugin.EditSettings();

            Assert.Equal(1, this._Saves);
            // The saved XML reads back with the flag false, and the same plug-in already hides
            // itself on sales orders.
            Assert.False(clsPluginSettings.DeserializeFromXML(this._StoredSetting).ShowInSalesOrderTransactions);
            Assert.False(oPlugin.ShowUserControl(enumLedger.ltrCustomer, enumSubLedger.ltsOrder));
        }

        [Fact]
        public void AboutShowsTheLogoAndVersionOfTheDll()
        {
            ucTransaction oPlugin = this.CreatePlugin("");

            // A logo of any non-zero width passes; its content is not checked.
            Assert.True(oPlugin.Logo.Width > 0);
            Assert.Equal(typeof(ucTransaction).Assembly.GetName().Version, oPlugin.AboutVersion);
        }
    }
}
