namespace Model
{
    /// <summary>A class with its series and school (view V_ShowClassIntro).</summary>
    public class V_ShowClassInf
    {
        public int classID { get; set; }
        public string className { get; set; }
        public string classIntro { get; set; }
        public string seriesName { get; set; }
        public string schoolName { get; set; }
    }
}
