namespace AlviRia.Eums
{
	/// <summary>
	/// 客户业务类型 (customer business types queried by Report_customermx). The values are the query
	/// types of BASE_CUSTOMERS.PROC_QUERYALL; 8 is the layout number of the refund-request table.
	/// </summary>
	public enum CustomerActType
	{
		CAT_NEWADD = 1,
		CAT_DEPOSIT = 2,
		CAT_REMONEY = 3,
		CAT_ERREMONEY = 4,
		CAT_FINE = 5,
		CAT_CHARGE = 6,
		CAT_UPCARD = 7,
		CAT_DFILE = 8,
		CAT_CHECK_RECV = 9,
		CAT_CHG_CUST_STATUS = 10,
		CAT_TMP_CHG_CUST_STATUS = 11
	}
}
