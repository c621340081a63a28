// Stands in for the J2 host: opens one transaction form, for the ledger and sub-ledger named on the command line.
using System;
using System.Windows.Forms;
using IBS_DAL;

namespace J2ExampleHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // With no arguments the form is for customer invoices. A first argument that names no
            // enumLedger member makes Enum.Parse throw before any window opens.
            enumLedger enuLedger = args.Length > 0 ? (enumLedger)Enum.Parse(typeof(enumLedger), args[0]) : enumLedger.ltrCustomer;
            // The second argument is read the same way and falls back to invoices.
            enumSubLedger enuSubLedger = args.Length > 1 ? (enumSubLedger)Enum.Parse(typeof(enumSubLedger), args[1]) : enumSubLedger.ltsInvoice;

            Application.EnableVisualStyles();
            Application.Run(new frmTransaction(enuLedger, enuSubLedger));
        }
    }
}
