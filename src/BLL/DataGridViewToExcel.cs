/*
 * Declares an empty class whose constructor does nothing.
 */
using System.Windows.Forms;

namespace BLL
{
    public class DataGridViewToExcel
    {

        public DataGridViewToExcel()
        {

        }





    }
}
