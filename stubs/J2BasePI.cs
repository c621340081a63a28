// Stand-in for the J2 host's plug-in library: the contract between the host and a plug-in.
using System;
using System.ComponentModel;
using System.Drawing;
using IBS_DAL;
using J2;

namespace J2BasePI
{
    public enum enumPluginSettingsType
    {
        General
    }

    public interface iJ2BasePI
    {
        bool Enabled { get; }
        string AboutFullName { get; }
        Version AboutVersion { get; }
        Image Logo { get; }
        string ToolTipText { get; }

        void PluginInitialized();
    }

    public interface iJ2BaseSettingsPI
    {
        event CancelEventHandler PropertyGridSettings;
        event PluginSettingsEventHandler SettingsAction;

        void EditSettings();
    }

    public interface iTransaction
    {
        myDataGridView oGrid { get; set; }
        Transaction2 oTransaction { get; set; }
    }

    public interface iUserControl
    {
        bool ShowUserControl(enumLedger Ledger, enumSubLedger SubLedger);
    }

    public delegate void PluginSettingsEventHandler(object sender, PluginSettingsEventArgs e);

    public class PluginSettingsEventArgs : EventArgs
    {
        public enum enumSettingAction
        {
            GetSetting,
            SaveSetting
        }

        private enumSettingAction _SettingAction;
        private object _Plugin;
        private string _SettingName;
        private string _SettingValue;

        public enumSettingAction SettingAction
        {
            get
            {
                return this._SettingAction;
            }
            set
            {
                this._SettingAction = value;
            }
        }

        public object Plugin
        {
            get
            {
                return this._Plugin;
            }
            set
            {
                this._Plugin = value;
            }
        }

        public string SettingName
        {
            get
            {
                return this._SettingName;
            }
            set
            {
                this._SettingName = value;
            }
        }

        public string SettingValue
        {
            get
            {
                return this._SettingValue;
            }
            set
            {
                this._SettingValue = value;
            }
        }
    }
}
