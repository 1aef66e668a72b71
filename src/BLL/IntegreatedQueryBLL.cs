/*
 * Each public method creates its own DA.IntegreatedQueryDA inside a using block, passes its string
 * arguments straight through, and returns the first DataTable of the result. No state is kept
 * between calls and no call order is required, because every method opens and disposes its own
 * access object. Dates and codes arrive as strings and are neither parsed nor checked here.
 */
using System.Data;

namespace BLL
{
    public class IntegreatedQueryBLL
    {
        /// <summary>
        /// The class has no fields, so any instance behaves the same as any other.
        /// </summary>
        public IntegreatedQueryBLL() { }

        public DataTable GetDepartmentIncomeBLL(string strDate, string strType) 
        {
            // Returning inside the using block still disposes the access object after Tables[0] is
            // read, and a result with no tables makes that index throw.
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetDepartmentIncomeDA(strDate, strType).Tables[0];
            }
        }

        public DataTable GetTransCodeIncomeBLL(string strDate, string strType)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetTransCodeIncomeDA(strDate, strType).Tables[0];
            }
        }

        /// <summary>
        /// This lookup, like GetAreaFFTBLL, takes no arguments and returns whatever the data layer
        /// yields, unfiltered.
        /// </summary>
        public DataTable GetNationFFTBLL()
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetNationFFTDA().Tables[0];
            }
        }

        public DataTable GetNationNameBLL(string strNationCode, string strStartDate)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetNationNameDA(strNationCode, strStartDate).Tables[0];
            }
        }

        public DataTable GetAreaFFTBLL()
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetAreaFFTDA().Tables[0];
            }
        }

        public DataTable GetAreaNameBLL(string strAreaCode, string strStartDate)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetAreaNameDA(strAreaCode, strStartDate).Tables[0];
            }
        }

        /// <summary>
        /// Both dates are forwarded exactly as given, so their format and their order are the
        /// caller's responsibility.
        /// </summary>
        public DataTable GetRoomRentRateMonthAnalyseBLL(string strStarDate, string strCurentDate)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetRoomRentRateMonthAnalyseDA(strStarDate, strCurentDate).Tables[0];
            }
        }

        public DataTable GetRoomRentRateDayAnalyseBLL(string strStarDate, string strCurentDate)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetRoomRentRateDayAnalyseDA(strStarDate, strCurentDate).Tables[0];
            }
        }

        /// <summary>
        /// GetNationNameBLL takes the code first, but this method and the other pre-month and total
        /// methods take the start date first. Because all the arguments are strings, a swap
        /// compiles silently.
        /// </summary>
        public DataTable GetCountryDataPreMonthBLL(string strStartDate, string strNationCode)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetCountryDataPreMonthDA(strStartDate, strNationCode).Tables[0];
            }
        }

        public DataTable GetCountryDataTotalBLL(string strStarDate, string strNationFFT)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetCountryDataTotalDA(strStarDate, strNationFFT).Tables[0];
            }
        }

        public DataTable GetAreaDataPreMonthBLL(string strStartDate, string strAreaCode)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetAreaDataPreMonthDA(strStartDate, strAreaCode).Tables[0];
            }
        }

        public DataTable GetAreaDataTotalBLL(string strStartDate, string strAreaFFT)
        {
            using (DA.IntegreatedQueryDA integre = new DA.IntegreatedQueryDA())
            {
                return integre.GetAreaDataTotalDA(strStartDate, strAreaFFT).Tables[0];
            }
        }

    }
}
