namespace MIRETOR
{
    /// <summary>
    /// The header of a retrieved booking, filled by clsFP.GetGalPNRsandIATA.
    /// </summary>
    public class GalPNR
    {
        public int Status;
        public string Message;
        public string PNR;
        public string BookingPCC;
        public string AgencyIATA;
        public string BookingIATA;
        public string CurrentPCC;
        public string BookingDate;
    }
}
