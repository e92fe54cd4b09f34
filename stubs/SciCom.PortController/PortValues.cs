// Stand-in for the serial-port library SciCom.PortController, which can't be had here: only the
// two enums that Globals' serial settings use.
namespace SciCom.PortController
{
    public enum StopBitsValue
    {
        one,
        onePointFive,
        two
    }

    public enum ParityValue
    {
        none,
        odd,
        even,
        mark,
        space
    }
}
