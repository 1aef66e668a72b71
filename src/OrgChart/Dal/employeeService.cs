using Model;

namespace Dal
{
    /// <summary>The employee rows of the part's database.</summary>
    public class employeeService : Service<employee>
    {
        public employeeService() : base("employee")
        {
        }
    }
}
