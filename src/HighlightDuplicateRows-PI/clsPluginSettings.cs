/*
 * Holds the plugin's user options and turns them into and out of XML text: an on/off flag, a sort
 * position, and one visibility switch for each sales and purchase document kind. The host passes
 * settings around as strings, so DeserializeFromXML rebuilds an object from such a string and
 * SerializeToXML produces one. ucTransaction reads the object lazily and writes it back after an
 * edit. Every switch defaults to on and the sort position to 100, both in the constructor and in
 * the DefaultValue attributes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace HighlightDuplicateRows_PI
{
    public class clsPluginSettings
    {
        private bool _Enabled;
        private byte _SortOrder;
        private bool _ShowInSalesTransactions;
        private bool _ShowInSalesDeliveryTransactions;
        private bool _ShowInSalesOrderTransactions;
        private bool _ShowInPurchaseTransactions;
        private bool _ShowInPurchaseDeliveryTransactions;
        private bool _ShowInPurchaseOrderTransactions;

        /// <summary>
        /// Sets the same values the DefaultValue attributes declare. XmlSerializer leaves out a
        /// property whose value equals its DefaultValue, so on reading, a missing element keeps the
        /// value set here. If the two ever disagree, a value equal to the attribute is dropped on
        /// save and comes back as the constructor's value on load.
        /// </summary>
        public clsPluginSettings()
        {
            this.Enabled = true;
            this.SortOrder = 100;

            ShowInSalesTransactions = true;
            ShowInSalesDeliveryTransactions = true;
            ShowInSalesOrderTransactions = true;

            ShowInPurchaseTransactions = true;
            ShowInPurchaseDeliveryTransactions = true;
            ShowInPurchaseOrderTransactions = true;
        }

        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                this._Enabled = value;
            }
        }

        /// <summary>
        /// Being a byte, the sort position can only range from 0 to 255.
        /// </summary>
        [DefaultValue((byte)100)]
        public byte SortOrder
        {
            get
            {
                return this._SortOrder;
            }
            set
            {
                this._SortOrder = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInSalesTransactions
        {
            get
            {
                return this._ShowInSalesTransactions;
            }
            set
            {
                this._ShowInSalesTransactions = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInSalesDeliveryTransactions
        {
            get
            {
                return this._ShowInSalesDeliveryTransactions;
            }
            set
            {
                this._ShowInSalesDeliveryTransactions = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInSalesOrderTransactions
        {
            get
            {
                return this._ShowInSalesOrderTransactions;
            }
            set
            {
                this._ShowInSalesOrderTransactions = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInPurchaseTransactions
        {
            get
            {
                return this._ShowInPurchaseTransactions;
            }
            set
            {
                this._ShowInPurchaseTransactions = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInPurchaseDeliveryTransactions
        {
            get
            {
                return this._ShowInPurchaseDeliveryTransactions;
            }
            set
            {
                this._ShowInPurchaseDeliveryTransactions = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowInPurchaseOrderTransactions
        {
            get
            {
                return this._ShowInPurchaseOrderTransactions;
            }
            set
            {
                this._ShowInPurchaseOrderTransactions = value;
            }
        }

        /// <summary>
        /// An empty string yields a default object instead of handing the serializer an empty
        /// stream. A null string throws before anything is read.
        /// </summary>
        public static clsPluginSettings DeserializeFromXML(string XMLString)
        {
            clsPluginSettings o;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(clsPluginSettings));

            using (MemoryStream xmlMemoryStream = new MemoryStream())
            {
                // ASCII encoding gives one byte per character, so XMLString.Length matches the
                // number of bytes written.
                xmlMemoryStream.Write(System.Text.Encoding.ASCII.GetBytes(XMLString), 0, XMLString.Length);

                // Rewinds so the serializer reads from the start rather than from the end just
                // written.
                xmlMemoryStream.Seek(0, SeekOrigin.Begin);

                if (xmlMemoryStream.Length > 0)
                {
                    o = (clsPluginSettings)xmlSerializer.Deserialize(xmlMemoryStream);
                }
                else
                {
                    o = new clsPluginSettings();
                }

                xmlMemoryStream.Close();
            }

            return o;
        }

        /// <summary>
        /// Returns the XML text of the current values. If serializing throws, it calls
        /// Debugger.Break and returns an empty string instead of throwing.
        /// </summary>
        public string SerializeToXML()
        {
            string rtnValue = "";

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());

                using (MemoryStream xmlMemoryStream = new MemoryStream())
                {
                    xmlSerializer.Serialize(xmlMemoryStream, this);

                    // Rewinds past the serializer's output so the reader sees the whole document
                    // from its first byte.
                    xmlMemoryStream.Seek(0, SeekOrigin.Begin);
                    rtnValue = new StreamReader(xmlMemoryStream, System.Text.Encoding.UTF8).ReadToEnd();
                    xmlMemoryStream.Close();
                }
            }
            catch (Exception)
            {
                Debugger.Break();
            }

            return rtnValue;
        }
    }
}
