namespace Weldedor.Model
{
    /// <summary>An article class (table T_aClass); ParentID 0 is the top.</summary>
    public class T_aClass
    {
        public int ClassID { get; set; }
        public string ClassName { get; set; }
        public int ParentID { get; set; }
        public int EnableAdd { get; set; }
        public int EnableIP { get; set; }
        public string lastUpdate { get; set; }
    }
}
