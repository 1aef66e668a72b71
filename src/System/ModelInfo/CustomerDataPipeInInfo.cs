/*
 * Holds one imported customer and machine row as plain strings. CCustomerDataImport.SaveDatas
 * copies each property into the matching column of t_customerDataPipeIn.
 */
namespace ModelInfo
{
    /// <summary>A customer and machine row of the customer data import (table t_customerDataPipeIn).</summary>
    public class CustomerDataPipeInInfo
    {
        public string CustomName { get; set; }
        public string CustomShortName { get; set; }
        public string CustomAddress { get; set; }
        public string CustomCode { get; set; }
        public string LinkmanName { get; set; }
        public string LinkmanPhone { get; set; }
        public string ServicePers { get; set; }
        public string Producer { get; set; }
        public string MachModel { get; set; }
        public string MachineNo { get; set; }
        public string SetPlace { get; set; }
        /// <summary>
        /// Both dates stay text and reach the table unparsed; a null property is stored as NULL by
        /// SqlHelper.
        /// </summary>
        public string BuyDate { get; set; }
        public string BXEndDate { get; set; }
    }
}
