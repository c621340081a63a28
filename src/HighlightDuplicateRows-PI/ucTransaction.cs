/*
 * A thin orange-red strip on a transaction screen that is visible only while the grid holds
 * duplicate lines. It listens to both the grid's cell edits and the transaction's line-list
 * changes. Either event runs CheckForDuplicates, which asks DgvDuplicateHighlighter to mark
 * repeats in the item code column and shows the strip when it reports any. Settings arrive only
 * through the SettingsAction event: GetSettings requests them once and caches them in _Settings.
 * SortOrder, Enabled, ShowUserControl and the oTransaction setter all go through GetSettings, so
 * the host must attach SettingsAction before touching any of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IBS_DAL;
using IBSPI;
using J2;
using J2BasePI;
using J2BasePI.App_Library;

namespace HighlightDuplicateRows_PI
{
    public class ucTransaction : myUserControl, iJ2BasePI, iTransaction, IIBSPI, iUserControl, iJ2BaseSettingsPI
    {
        private IContainer components;

        private myDataGridView _oGrid;

        private Transaction2 _oTransaction;

        /// <summary>
        /// Raised by EditSettings with the settings object as sender and Cancel preset to true. A
        /// handler must set Cancel to false for the edit to be saved.
        /// </summary>
        public event CancelEventHandler PropertyGridSettings;
        public event PluginSettingsEventHandler SettingsAction;

        private enumPluginSettingsType _enuSettingsType;
        private string _GetSuffixName = "";

        private ContextMenuStrip _ContextMenuStrip = null;

        /// <summary>
        /// Null until GetSettings or EditSettings fills it, so code that reads it runs GetSettings
        /// first.
        /// </summary>
        internal clsPluginSettings _Settings;

        public enumPluginSettingsType enuSettingsType
        {
            get
            {
                return _enuSettingsType;
            }
            set
            {
                _enuSettingsType = value;
            }
        }

        public string GetSuffixName
        {
            get
            {
                return _GetSuffixName;
            }
            set
            {
                _GetSuffixName = value;
            }
        }

        /// <summary>
        /// Copies the delegate to a local so that a handler removed between the null check and the
        /// call cannot cause a null invocation. With no handler attached it throws, so every
        /// settings read and save fails loudly. The handler answers by filling e.SettingValue,
        /// which callers read afterwards.
        /// </summary>
        internal void RaiseSettingAction(ref PluginSettingsEventArgs e)
        {
            PluginSettingsEventHandler handler = SettingsAction;
            if (handler != null)
            {
                handler(this, e);
            }
            else
            {
                throw new Exception("Event 'SettingsAction' is not handled!");
            }
        }

        /// <summary>
        /// Always reloads from the host instead of using the cache, so an edit starts from the
        /// stored text. Nothing happens if the host returns no value, or if no PropertyGridSettings
        /// handler clears Cancel. Only after both does it save the XML with SaveSetting and make
        /// the edited object the cache.
        /// </summary>
        public void EditSettings()
        {
            clsPluginSettings oSettings = null;

            PluginSettingsEventArgs e = new PluginSettingsEventArgs { SettingAction = PluginSettingsEventArgs.enumSettingAction.GetSetting, Plugin = this, SettingName = "General" };
            RaiseSettingAction(ref e);

            if (e.SettingValue != null)
            {
                oSettings = clsPluginSettings.DeserializeFromXML(e.SettingValue);

                CancelEventArgs oPropEventArgs = new CancelEventArgs { Cancel = true };
                CancelEventHandler propertyGridHandler = PropertyGridSettings;
                if (propertyGridHandler != null)
                {
                    propertyGridHandler(oSettings, oPropEventArgs);
                }

                if (!oPropEventArgs.Cancel)
                {
                    // Reuses the same event args, so Plugin and SettingName stay as they were for
                    // the read.
                    e.SettingValue = oSettings.SerializeToXML();
                    e.SettingAction = PluginSettingsEventArgs.enumSettingAction.SaveSetting;

                    RaiseSettingAction(ref e);
                    _Settings = oSettings;
                }
            }
        }

        public ucTransaction()
        {
            this.Load += ucTransaction_Load;

            _oGrid = null;

            _oTransaction = null;
            enuSettingsType = enumPluginSettingsType.General;

            GetSuffixName = "";
            _ContextMenuStrip = null;
            _Settings = null;

            // This call is required by the designer.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The MinimumSize height of 2 keeps the strip from shrinking below its two-pixel design
        /// height.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.OrangeRed;
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(0, 2);
            this.Name = "ucTransaction";
            this.Size = new Size(755, 2);
            this.ResumeLayout(false);
        }

        private void TranLinesChanged(object sender, ListChangedEventArgs e)
        {
            CheckForDuplicates();
        }

        public myDataGridView oGrid
        {
            get
            {
                return _oGrid;
            }
            // Detaches from the previous grid before attaching to the new one, so swapping grids
            // never leaves two handlers running. Assigning null simply drops the link.
            set
            {
                if (_oGrid != null)
                {
                    _oGrid.CellValueChanged -= DGVCellValueChanged;
                }
                _oGrid = value;
                if (_oGrid != null)
                {
                    _oGrid.CellValueChanged += DGVCellValueChanged;
                }
            }
        }

        public Transaction2 oTransaction
        {
            get
            {
                return _oTransaction;
            }
            // Loads settings before rewiring. If the host cannot supply them, assigning a
            // transaction throws and the old subscription stays in place.
            set
            {
                GetSettings();
                if (_oTransaction != null)
                {
                    _oTransaction.TransactionLinesChanged -= TranLinesChanged;
                }
                _oTransaction = value;
                if (_oTransaction != null)
                {
                    _oTransaction.TransactionLinesChanged += TranLinesChanged;
                }
            }
        }

        /// <summary>
        /// Returns true only for invoice, delivery and order documents of the customer or supplier
        /// ledger whose matching ShowIn switch is on; any other ledger or sub-ledger hides the
        /// control. For example, a supplier delivery with ShowInPurchaseDeliveryTransactions false
        /// sets blnHide to true, so false is returned.
        /// </summary>
        public bool ShowUserControl(IBS_DAL.enumLedger Ledger, IBS_DAL.enumSubLedger SubLedger)
        {
            bool blnHide = true;

            GetSettings();

            switch (Ledger)
            {
                case IBS_DAL.enumLedger.ltrCustomer:
                    switch (SubLedger)
                    {
                        case IBS_DAL.enumSubLedger.ltsInvoice:
                            blnHide = !_Settings.ShowInSalesTransactions;
                            break;

                        case IBS_DAL.enumSubLedger.ltsDelivery:
                            blnHide = !_Settings.ShowInSalesDeliveryTransactions;
                            break;

                        case IBS_DAL.enumSubLedger.ltsOrder:
                            blnHide = !_Settings.ShowInSalesOrderTransactions;
                            break;

                        default:
                            blnHide = true;
                            break;
                    }
                    break;

                case IBS_DAL.enumLedger.ltrSupplier:
                    switch (SubLedger)
                    {
                        case IBS_DAL.enumSubLedger.ltsInvoice:
                            blnHide = !_Settings.ShowInPurchaseTransactions;
                            break;

                        case IBS_DAL.enumSubLedger.ltsDelivery:
                            blnHide = !_Settings.ShowInPurchaseDeliveryTransactions;
                            break;

                        case IBS_DAL.enumSubLedger.ltsOrder:
                            blnHide = !_Settings.ShowInPurchaseOrderTransactions;
                            break;

                        default:
                            blnHide = true;
                            break;
                    }
                    break;

                default:
                    blnHide = true;
                    break;
            }

            return !blnHide;
        }

        private void DGVCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            CheckForDuplicates();
        }

        private void CheckForDuplicates()
        {
            // Any exception from the highlighter is swallowed, leaving Visible as it was.
            try
            {
                if (this.oGrid != null)
                {
                    // Shown only when the highlighter reports at least one duplicate in the
                    // colItemCode column; a count of zero hides the strip.
                    this.Visible = DgvDuplicateHighlighter.HighlightDuplicates(oGrid, false, false, new object[] { "colItemCode" }) > 0;
                }
                else
                {
                    this.Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void ucTransaction_Load(object sender, EventArgs e)
        {
            // Starts hidden, so nothing shows until a check finds duplicates.
            this.Visible = false;
        }

        void iJ2BasePI.PluginInitialized()
        {
        }

        /// <summary>
        /// The first read may raise SettingsAction through GetSettings and can throw if settings
        /// are unavailable.
        /// </summary>
        public byte SortOrder
        {
            get
            {
                GetSettings();
                return _Settings.SortOrder;
            }
        }

        /// <summary>
        /// Hides Control.Enabled. Through a ucTransaction reference it reports the stored setting,
        /// not the control's own enabled state.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                GetSettings();
                return _Settings.Enabled;
            }
        }

        public string AboutAuthor
        {
            get
            {
                return "Northwind Software Development Team";
            }
        }

        public string AboutCopyright
        {
            get
            {
                return "© Northwind Software";
            }
        }

        public string AboutDescription
        {
            get
            {
                return "Highlight Duplicate Transaction Lines";
            }
        }

        public string AboutFullName
        {
            get
            {
                return "Highlight Duplicate Transaction Lines";
            }
        }

        public DateTime AboutDate
        {
            get
            {
                return Assembly.GetExecutingAssembly().LastWriteTime();
            }
        }

        public Version AboutVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().AssemblyVersion();
            }
        }

        public string DLLFile
        {
            get
            {
                return new FileInfo(Assembly.GetExecutingAssembly().Location).FullName;
            }
        }

        public new ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return _ContextMenuStrip;
            }
        }

        public string ToolTipText
        {
            get
            {
                return this.AboutDescription;
            }
        }

        /// <summary>
        /// Parsed from a constant on every read, so the identity is the same on every call and
        /// across runs.
        /// </summary>
        public Guid UID
        {
            get
            {
                return Guid.Parse("02d3bf64-cbb9-4bc3-8ef6-4516abbeb9db");
            }
        }

        public Image Logo
        {
            get
            {
                return My.Resources.Resources.Transaction_HighlightDuplicates;
            }
        }

        /// <summary>
        /// Fetches the General setting once, and later calls return at once while _Settings is set.
        /// A null reply throws, and so does a missing SettingsAction handler through
        /// RaiseSettingAction.
        /// </summary>
        private void GetSettings()
        {
            if (_Settings == null)
            {
                PluginSettingsEventArgs e = new PluginSettingsEventArgs { SettingAction = PluginSettingsEventArgs.enumSettingAction.GetSetting, Plugin = this, SettingName = "General" };
                RaiseSettingAction(ref e);

                if (e.SettingValue != null)
                {
                    _Settings = clsPluginSettings.DeserializeFromXML(e.SettingValue);
                }
                else
                {
                    throw new Exception("Could not get Settings for this Plugin!");
                }
            }
        }
    }
}
