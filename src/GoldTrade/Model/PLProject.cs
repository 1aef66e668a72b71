/*
 * Pairs one item type with its names and properties: the constructor hands the PLItemType and this
 * object to Table.Copy, then keeps the given lists by reference.
 */
using System.Collections.Generic;
using DAL.Database.SqlServe;

namespace Model
{
    public class PLProject
    {
        public PLProject(PLItemType project, IList<PLItemName> names, IList<PLItemProperty> properties)
        {
            Table.Copy(project, this);
            Names = names;
            Properties = properties;
        }

        public IList<PLItemName> Names { get; set; }
        public IList<PLItemProperty> Properties { get; set; }
    }
}
