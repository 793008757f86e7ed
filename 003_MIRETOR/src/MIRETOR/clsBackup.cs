
/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace MIRETOR
{
    class clsBackup
    {
        public clsBackup()
        {
        }
    }
    
}
