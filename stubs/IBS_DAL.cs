// Stand-in for the J2 host's plug-in library: the ledgers and sub-ledgers of its transaction forms.
namespace IBS_DAL
{
    public enum enumLedger
    {
        ltrCustomer,
        ltrSupplier
    }

    public enum enumSubLedger
    {
        ltsInvoice,
        ltsDelivery,
        ltsOrder
    }
}
