/*
 * Each method creates a fresh DA.CleanCompleteDA in a using block, forwards its arguments
 * unchanged, and returns the first table of the result. The access object is disposed when the
 * block exits, and no state is shared between calls.
 */
using System.Data;

namespace BLL
{
    public class ClenCompleteRoom
    {

        public DataTable GetBldgTB()
        {
            using (DA.CleanCompleteDA clencomplrmda = new DA.CleanCompleteDA())
            {
                // If the result holds no tables, indexing [0] throws rather than returning null.
                return clencomplrmda.GetBldgData().Tables[0];
            }
        }

        public DataTable GetFloor_By_BldgID(string str_BldgID)
        {
            using (DA.CleanCompleteDA clencomplrmda = new DA.CleanCompleteDA())
            {
                return clencomplrmda.GetFloorData_By_Bldg(str_BldgID).Tables[0];
            }
        }

        public DataTable GetRMSectionTB()
        {
            using (DA.CleanCompleteDA clencomplrmda = new DA.CleanCompleteDA())
            {
                return clencomplrmda.GetRMSectionData().Tables[0];
            }
        }

        /// <summary>
        /// All eight strings are passed positionally and unchecked, so swapping two of them
        /// compiles but queries the wrong values.
        /// </summary>
        public DataTable GetRmListTB(string BldgID,string FloorID,string SectionID,string Room1,string Room2,string strCD,string strIP,string strVO)
        {
            using (DA.CleanCompleteDA clencomplrmda = new DA.CleanCompleteDA())
            {
                return clencomplrmda.GetRMListData(BldgID,FloorID,SectionID,Room1,Room2,strCD,strIP,strVO).Tables[0];
            }
        }
       
    }

    
}
