/*
 * Holds one seat assignment as three strings, segment, passenger and seat number, with no
 * behaviour beyond get and set.
 */
using System.Data.SqlClient;

namespace MIRETOR
{
    public class PNRSeat
    {
        private string m_SegNo, m_PaxNo, m_SeatNo;
        public string SegNo
        {
            get { return m_SegNo; }
            set { m_SegNo = value; }
        }
        public string PaxNo
        {
            get { return m_PaxNo; }
            set { m_PaxNo = value; }
        }
        public string SeatNo
        {
            get { return m_SeatNo; }
            set { m_SeatNo = value; }
        }
    }
}
