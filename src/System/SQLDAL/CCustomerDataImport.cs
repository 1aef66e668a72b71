/*
 * Reads, adds and removes the rows waiting in t_customerDataPipeIn through SqlHelper, so each call
 * opens and closes its own SQLite connection. GetDatas returns every pending row, SaveDatas
 * inserts one CustomerDataPipeInInfo, and DelData removes a row by its id.
 */
using System.Data;
using System.Data.SqlClient;
using ModelInfo;

namespace SQLDAL
{
    /// <summary>The rows of the customer data import waiting in t_customerDataPipeIn.</summary>
    public class CCustomerDataImport
    {
        public static DataSet GetDatas()
        {
            // The whole table comes back as one DataTable, in ascending customerDataPipeInID
            // order.
            return DBUtility.SqlHelper.ExecuteDataset(CommandType.Text, "select * from t_customerDataPipeIn order by customerDataPipeInID");
        }

        public static void SaveDatas(CustomerDataPipeInInfo info)
        {
            // customerDataPipeInID is not set here, and every property becomes a parameter whether
            // it is null or not.
            DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text,
                "insert into t_customerDataPipeIn (customName, customShortName, customAddress, customCode, linkmanName, linkmanPhone, servicePers," +
                " producer, machModel, machineNo, setPlace, buyDate, bxEndDate) values (@customName, @customShortName, @customAddress, @customCode," +
                " @linkmanName, @linkmanPhone, @servicePers, @producer, @machModel, @machineNo, @setPlace, @buyDate, @bxEndDate)",
                new SqlParameter("@customName", info.CustomName), new SqlParameter("@customShortName", info.CustomShortName),
                new SqlParameter("@customAddress", info.CustomAddress), new SqlParameter("@customCode", info.CustomCode),
                new SqlParameter("@linkmanName", info.LinkmanName), new SqlParameter("@linkmanPhone", info.LinkmanPhone),
                new SqlParameter("@servicePers", info.ServicePers), new SqlParameter("@producer", info.Producer),
                new SqlParameter("@machModel", info.MachModel), new SqlParameter("@machineNo", info.MachineNo),
                new SqlParameter("@setPlace", info.SetPlace), new SqlParameter("@buyDate", info.BuyDate),
                new SqlParameter("@bxEndDate", info.BXEndDate));
        }

        public static void DelData(int customerDataPipeInID)
        {
            // An id that is not present changes no row and raises no error, because the affected
            // count is discarded.
            DBUtility.SqlHelper.ExecuteNonQuery(CommandType.Text, "delete from t_customerDataPipeIn where customerDataPipeInID = @id",
                new SqlParameter("@id", customerDataPipeInID));
        }
    }
}
