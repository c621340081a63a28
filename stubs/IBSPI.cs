// Stand-in for the J2 host's plug-in library: the mark of a plug-in.
namespace IBSPI
{
    public interface IIBSPI
    {
    }
}
