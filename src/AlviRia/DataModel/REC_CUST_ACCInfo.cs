namespace AlviRia.DataModel
{
	/// <summary>A row of REC_CUST_ACC (customer account records); the reports hold one but read no field of it.</summary>
	public class REC_CUST_ACCInfo
	{
	}
}
