using Ionic;
using Ionic.Zip;

namespace MIRETOR
{
    class clsBackup
    {
        public clsBackup()
        {
        }
    }
    
}
