// Stands in for the J2 host: a transaction form with the grid of its lines, on which the plug-in is placed as J2 places it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HighlightDuplicateRows_PI;
using IBS_DAL;
using J2;
using J2BasePI;

namespace J2ExampleHost
{
    /// <summary>
    /// Builds the host side of a transaction form: a grid bound to the transaction's lines, the
    /// plug-in docked above it when it agrees to be shown, and a toolbar button that opens its
    /// settings.
    /// </summary>
    public class frmTransaction : Form
    {
        private Transaction2 _oTransaction = new Transaction2();
        private myDataGridView _oGrid = new myDataGridView();

        public frmTransaction(enumLedger Ledger, enumSubLedger SubLedger)
        {
            this.Size = new Size(760, 400);
            this._oGrid.Dock = DockStyle.Fill;
            this._oGrid.AutoGenerateColumns = false;
            this._oGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colItemCode", HeaderText = "Item code", DataPropertyName = "ItemCode" });
            this._oGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colDescription", HeaderText = "Description", DataPropertyName = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            this.Controls.Add(this._oGrid);
            // The grid is bound to the DataTable itself, so lines added to TransactionLines later
            // appear as grid rows.
            this._oGrid.DataSource = this._oTransaction.TransactionLines;

            // Mono's DataGridView breaks when its new row adds a line to a bound table, so the transaction starts with blank lines to type into.
            this._oGrid.AllowUserToAddRows = false;
            // Ten lines are added after binding, each with an empty item code and description.
            for (int intLine = 0; intLine < 10; intLine++)
            {
                this._oTransaction.TransactionLines.Rows.Add("", "");
            }

            ucTransaction oPlugin = new ucTransaction();
            iJ2BasePI oBasePlugin = oPlugin;
            iJ2BaseSettingsPI oSettingsPlugin = oPlugin;
            // Both handlers are attached before Enabled is read below, because reading the
            // plug-in's settings goes through SettingsAction. The tests show that Enabled throws
            // when that event has no handler.
            oSettingsPlugin.SettingsAction += this.PluginSettingsAction;
            oSettingsPlugin.PropertyGridSettings += this.PluginPropertyGridSettings;

            // Enabled short-circuits the check, so ShowUserControl is asked only of an enabled
            // plug-in. The grid and the transaction are handed over before PluginInitialized is
            // called.
            if (oBasePlugin.Enabled && ((iUserControl)oPlugin).ShowUserControl(Ledger, SubLedger))
            {
                ((iTransaction)oPlugin).oGrid = this._oGrid;
                ((iTransaction)oPlugin).oTransaction = this._oTransaction;
                oPlugin.Dock = DockStyle.Top;
                this.Controls.Add(oPlugin);
                oBasePlugin.PluginInitialized();
            }

            ToolStrip oToolStrip = new ToolStrip();
            // The button is added even when the plug-in was not placed, so its settings can still
            // be edited while it is disabled or hidden for this form.
            oToolStrip.Items.Add(new ToolStripButton("Settings", oBasePlugin.Logo, (sender, e) => oSettingsPlugin.EditSettings()) { ToolTipText = oBasePlugin.ToolTipText });
            this.Controls.Add(oToolStrip);
            this.Text = "J2 " + Ledger + " " + SubLedger + " - " + oBasePlugin.AboutFullName + " " + oBasePlugin.AboutVersion;
        }

        // Keeps each of the plug-in's settings in an XML file beside the exe.
        private void PluginSettingsAction(object sender, PluginSettingsEventArgs e)
        {
            // Each setting name maps to its own file. For example, the name General gives
            // General.xml in the exe's folder.
            string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, e.SettingName + ".xml");
            if (e.SettingAction == PluginSettingsEventArgs.enumSettingAction.GetSetting)
            {
                // A missing file reads as an empty string. The tests show that an empty value
                // gives the plug-in's defaults.
                e.SettingValue = File.Exists(strFile) ? File.ReadAllText(strFile) : "";
            }
            else
            {
                // Any action other than GetSetting is treated as a save and overwrites the file.
                File.WriteAllText(strFile, e.SettingValue);
            }
        }

        /// <summary>
        /// Shows the settings object, which the plug-in passes as sender, in a PropertyGrid.
        /// Closing the dialog any way but OK sets Cancel, and the tests show that a cancelled edit
        /// is not saved.
        /// </summary>
        private void PluginPropertyGridSettings(object sender, CancelEventArgs e)
        {
            using (Form frmSettings = new Form())
            {
                Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                frmSettings.Text = "Settings";
                frmSettings.Controls.Add(new PropertyGrid { SelectedObject = sender, Dock = DockStyle.Fill });
                frmSettings.Controls.Add(btnOK);
                frmSettings.AcceptButton = btnOK;
                e.Cancel = frmSettings.ShowDialog(this) != DialogResult.OK;
            }
        }
    }
}
