namespace GALVEFEN.RDP
{
    /// <summary>
    /// The transmit schedule of page zero, edited the same way as the listen schedule.
    /// </summary>
    public class frmXmitSched : frmListenSched
    {
        public frmXmitSched(tRDP1000_PageZero _PageZero, bool _Edit)
            : base(_PageZero, _Edit, tRDP1000_PageZero.ciXmitSched, "Transmit Schedule")
        {
        }
    }
}
