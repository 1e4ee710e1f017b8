// Stand-in for the maker's USB library (JALBETIX.IO.USB.TimeOuts): the USB time-outs, in milliseconds.
namespace JALBETIX.IO.USB
{
    public static class TimeOuts
    {
        /// <summary>How long ProUSB waits to connect and for a reply.</summary>
        public const int fastUSBTimeOut = 3000;
    }
}
