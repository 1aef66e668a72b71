namespace Model
{
    /// <summary>
    /// A priced power-leveling item: type, name, price and time in days.
    /// </summary>
    public class PLOrderProductInfo
    {
        public PLOrderProductInfo(string itemType, string itemName, decimal itemPrice, decimal itemTime, int itemFlag)
        {
            ItemType = itemType;
            ItemName = itemName;
            ItemPrice = itemPrice;
            ItemTime = itemTime;
            ItemFlag = itemFlag;
        }

        public string ItemType { get; set; }
        public string ItemName { get; set; }
        public decimal ItemPrice { get; set; }
        public decimal ItemTime { get; set; }
        public int ItemFlag { get; set; }
    }
}
