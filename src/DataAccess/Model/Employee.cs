/*
 * Plain holder for one employee row, filled field by field by the data layer's GetModel.
 */
namespace DataAccess.Model
{
    /// <summary>An employee (table Employee).</summary>
    public class Employee
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Sex { get; set; }
        public string Department { get; set; }
        public decimal Salary { get; set; }
    }
}
